// Stand-in for the Asan Pardakht PC-POS library (PosInterface), which no registry serves.
using System;
using PosStubs;

namespace PosInterface
{
    public class PCPos
    {
        string ip;
        int port;

        public int TimeOutPerTransaction { get; set; } = 60000;

        public void InitLAN(string ip, int port)
        {
            this.ip = ip;
            this.port = port;
        }

        public PaymentResult DoSyncPayment(string amount, string payerId, string invoiceNumber, DateTime invoiceDate)
        {
            var reply = TerminalLink.Sale(ip, port, amount, null, TimeOutPerTransaction);
            return new PaymentResult
            {
                ErrorCode = int.Parse(reply["RC"]),
                ErrorMsg = TerminalLink.Describe(reply["RC"]),
                InvoiceNumber = reply["TR"],
                PaymentAmount = reply["AM"],
                RRN = reply["RN"],
                Stan = reply["TR"],
                DateTime = reply["TI"],
                MerchantId = reply["MR"],
                TerminalId = reply["TM"],
                CardNumber = reply["PN"]
            };
        }

        public void Stop()
        {
            ip = null;
        }
    }

    public class PaymentResult
    {
        public int ErrorCode { get; set; }
        public string ErrorMsg { get; set; }
        public string InvoiceNumber { get; set; }
        public string PaymentAmount { get; set; }
        public string RRN { get; set; }
        public string Stan { get; set; }
        public string DateTime { get; set; }
        public string MerchantId { get; set; }
        public string TerminalId { get; set; }
        public string CardNumber { get; set; }
    }
}
