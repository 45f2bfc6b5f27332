// Stand-in for the Parsian PC-POS library (Intek.PcPosLibrary), which no registry serves.
using System.Collections.Generic;
using PosStubs;

namespace Intek.PcPosLibrary
{
    public class PCPOS
    {
        public enum cnType { LAN, TCP }

        public delegate void ResponseEventHandler(string raw_response);

        /// <summary>Raised with the raw reply before send_transaction returns.</summary>
        public event ResponseEventHandler GetResponse;

        public cnType ConnectionType { get; set; }
        public string Ip { get; set; }
        public int Port { get; set; }
        public string Currency { get; set; }
        public string PrCode { get; set; }
        public string Amount { get; set; }
        public string TerminalID { get; set; }
        public string R1Holder { get; set; }
        public PosResponse Response { get; private set; }

        /// <summary>
        /// Sends Amount, with R1Holder as the receipt text. The raw reply is "PCPOS REPLY RC",
        /// the two-character response code at offsets 14 and 15, then the labelled fields, each
        /// after a ';'.
        /// </summary>
        public void send_transaction()
        {
            var reply = TerminalLink.Sale(Ip, Port, Amount, R1Holder, 60000);
            Response = new PosResponse(reply);
            string raw = "PCPOS REPLY RC" + reply["RC"] + ";" + string.Join(";", Response.GetTrxnSerial(), Response.GetAmount(),
                Response.GetTrxnRRN(), Response.GetTraceNo(), Response.GetTrxnDateTime(), Response.GetTerminalID(), Response.GetPANID());
            GetResponse?.Invoke(raw);
        }
    }

    public class PosResponse
    {
        readonly Dictionary<string, string> reply;

        public PosResponse(Dictionary<string, string> reply)
        {
            this.reply = reply;
        }

        public string GetTrxnSerial() { return "SR = " + reply["TR"]; }
        public string GetAmount() { return "AM = " + reply["AM"]; }
        public string GetTrxnRRN() { return "RN = " + reply["RN"]; }
        public string GetTraceNo() { return "TR = " + reply["TR"]; }
        public string GetTrxnDateTime() { return "TI = " + reply["TI"]; }
        public string GetTerminalID() { return "TM = " + reply["TM"]; }
        public string GetPANID() { return "PN = " + reply["PN"]; }
    }
}
