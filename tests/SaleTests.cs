/*
 * Runs fullpcpos's Main in-process with the console captured, then checks each bank's JSON for
 * approved and declined sales, the exit code on a refused connection and the usage text on bad
 * arguments. Run swaps Console.Out and Console.Error for StringWriters and restores them in
 * finally, so a throwing Main does not leave the console redirected for later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;
using Xunit;

namespace fullpcpos.Tests
{
    public class SaleTests
    {
        static int Run(out string output, out string error, params string[] args)
        {
            TextWriter stdout = Console.Out, stderr = Console.Error;
            var outWriter = new StringWriter();
            var errWriter = new StringWriter();
            Console.SetOut(outWriter);
            Console.SetError(errWriter);
            try
            {
                return Program.Main(args);
            }
            finally
            {
                Console.SetOut(stdout);
                Console.SetError(stderr);
                output = outWriter.ToString();
                error = errWriter.ToString();
            }
        }

        static Dictionary<string, object> Sale(string bank, long amount)
        {
            string output, error;
            Assert.Equal(0, Run(out output, out error, bank, Terminal.Address, Terminal.Port.ToString(), amount.ToString()));
            // The sale passes only with exit code 0; JavaScriptSerializer turns JSON integers into
            // int, which the Code checks below compare against.
            return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(output);
        }

        [Theory]
        [InlineData("AsanPardakht")]
        [InlineData("BehPardakht")]
        [InlineData("Parsian")]
        [InlineData("Pasargad")]
        [InlineData("Sadad")]
        [InlineData("SamanKish")]
        public void ApprovedSaleReportsTheTerminalsReply(string bank)
        {
            var data = Sale(bank, 1500);

            Assert.Equal(true, data["Success"]);
            Assert.StartsWith("1500\t", Terminal.LastRequest);
            // For SamanKish only Success and the request line are checked, not PaymentAmount or
            // RefrenceNumber.
            if (bank == "SamanKish")
                return;
            Assert.Equal("1500", data["PaymentAmount"]);
            // Twelve digits match the terminal's zero-padded reference number.
            Assert.Matches(@"^\d{12}$", (string)data["RefrenceNumber"]);
        }

        /// <summary>
        /// The expected message and code differ by bank: Sadad reports its status name and number,
        /// Answered and 4, on two lines, and Sadad and SamanKish give code 0.
        /// </summary>
        [Theory]
        [InlineData("AsanPardakht", "تراکنش ناموفق، کد 51", 51)]
        [InlineData("BehPardakht", "تراکنش ناموفق، کد 51", 51)]
        [InlineData("Parsian", "موجودی کافی نیست", 51)]
        [InlineData("Pasargad", "تراکنش ناموفق، کد 51", 51)]
        [InlineData("Sadad", "Answered\n4", 0)]
        [InlineData("SamanKish", "خطا در پرداخت کارتخوان", 0)]
        public void DeclinedSaleIsNoSuccess(string bank, string message, int code)
        {
            var data = Sale(bank, Terminal.Declined);

            Assert.Equal(false, data["Success"]);
            // Expected messages are written with a line feed and compared against the platform's
            // line break.
            Assert.Equal(message.Replace("\n", Environment.NewLine), data["Message"]);
            Assert.Equal(code, data["Code"]);
        }

        [Fact]
        public void RefusedConnectionEndsWithTheExceptionsMessage()
        {
            string output, error;

            // The test expects port 1 to refuse the connection, so Main returns 1 from its catch
            // with nothing on stdout.
            Assert.Equal(1, Run(out output, out error, "Pasargad", Terminal.Address, "1", "1500"));
            Assert.Equal("", output);
            Assert.NotEqual("", error.Trim());
        }

        /// <summary>
        /// The three cases reach the unknown-bank default, the wrong argument count and an
        /// unparsable port.
        /// </summary>
        [Theory]
        [InlineData("Melli", "127.0.0.1", "8888", "1500")]
        [InlineData("Sadad", "127.0.0.1", "8888")]
        [InlineData("Sadad", "127.0.0.1", "port", "1500")]
        public void WrongArgumentPrintsUsage(params string[] args)
        {
            string output, error;

            Assert.Equal(2, Run(out output, out error, args));
            Assert.StartsWith("usage: fullpcpos", error);
        }
    }
}
