// Stand-in for the Pasargad PC-POS library (PcPosClassLibrary), which no registry serves.
using PosStubs;

namespace PcPosClassLibrary
{
    public class PCPOS
    {
        readonly int port;
        string ip;

        public PCPOS(int port, string ip)
        {
            this.port = port;
            this.ip = ip;
        }

        /// <summary>ErrorCode is 0 on approval, else the terminal's code.</summary>
        public RecievedData SyncSale(long amount)
        {
            var reply = TerminalLink.Sale(ip, port, amount.ToString(), null, 60000);
            return new RecievedData
            {
                ErrorCode = int.Parse(reply["RC"]),
                ErrorMessage = TerminalLink.Describe(reply["RC"]),
                ReferenceNumber = reply["RN"],
                Stan = reply["TR"],
                CardNumber = reply["PN"],
                TerminalCode = reply["TM"],
                MerchantCode = reply["MR"],
                Date = reply["TI"],
                Amount = reply["AM"]
            };
        }

        public void Close()
        {
            ip = null;
        }
    }

    public class RecievedData
    {
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string ReferenceNumber { get; set; }
        public string Stan { get; set; }
        public string CardNumber { get; set; }
        public string TerminalCode { get; set; }
        public string MerchantCode { get; set; }
        public string Date { get; set; }
        public string Amount { get; set; }
    }
}
