/*
 * Drives ParsianLan and SamanLan against the terminal at Terminal.Address and checks PayPrice's
 * return value and error text for approved, declined and refused payments. The tests expect the
 * terminal to refuse the amount Terminal.Declined, and they read the last request line it got from
 * Terminal.LastRequest.
 */
using System.Resources;
using PosBankLib.BLL;
using Xunit;

namespace fullpcpos.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Matches GetParsedResp's format filled from the terminal's reply: a six-digit trace, a
        /// twelve-digit reference, the fixed masked card and a yyyy/MM/dd HH:mm:ss time; sale 1,
        /// for example, gives trace 000001 and reference 000000700001.
        /// </summary>
        const string SuccessText = @"^پیگیری: \d{6} مرجع: \d{12} شماره کارت:603799\*{6}1234  تاریخ:\d{4}/\d\d/\d\d \d\d:\d\d:\d\d$";

        static bool PayParsian(long amount, int port, out string error)
        {
            error = null;
            using (var parsian = new ParsianLan())
                return parsian.PayPrice(amount, 0, null, Terminal.Address, null, port, ref error);
        }

        static bool PaySaman(long amount, string additionalText, out string error)
        {
            error = null;
            using (var saman = new SamanLan())
                return saman.PayPrice(amount, 0, additionalText, Terminal.Address, null, ref error);
        }

        [Fact]
        public void ParsianApprovedGivesTheParsedReply()
        {
            string error;

            Assert.True(PayParsian(2500, Terminal.Port, out error));
            Assert.Matches(SuccessText, error);
        }

        [Fact]
        public void ParsianDeclinedGivesTheResourceText()
        {
            string error;
            var resources = new ResourceManager("PosBankLib.Properties.Resources", typeof(ParsianLan).Assembly);

            Assert.False(PayParsian(Terminal.Declined, Terminal.Port, out error));
            Assert.Equal(resources.GetString("errIntekResp51"), error);
            Assert.NotNull(error);
        }

        [Fact]
        public void SamanApprovedSendsTheEscapedReceiptTextAndPaysAgain()
        {
            string error = null;

            using (var saman = new SamanLan())
            {
                Assert.True(saman.PayPrice(2500, 0, "<A&B>", Terminal.Address, null, ref error));
                Assert.Matches(SuccessText, error);
                Assert.StartsWith("2500\t", Terminal.LastRequest);
                // The receipt text must arrive XML-escaped inside a value element, not raw.
                Assert.Contains("<value>&lt;A&amp;B&gt;</value>", Terminal.LastRequest);

                // A second payment on the same instance must still reach the terminal.
                Assert.True(saman.PayPrice(2600, 0, null, Terminal.Address, null, ref error));
                Assert.StartsWith("2600\t", Terminal.LastRequest);
            }
        }

        [Fact]
        public void SamanDeclinedGivesTheTerminalsDescription()
        {
            string error;

            // On a decline, Saman hands back the terminal's own description for code 51 rather
            // than a resource text.
            Assert.False(PaySaman(Terminal.Declined, null, out error));
            Assert.Equal("تراکنش ناموفق، کد 51", error);
        }

        [Fact]
        public void RefusedConnectionGivesTheExceptionsMessage()
        {
            string error;

            // The test expects port 1 to refuse the connection; PayPrice must then return false
            // with a message instead of throwing.
            Assert.False(PayParsian(2500, 1, out error));
            Assert.NotEmpty(error);
        }
    }
}
