// Stand-in for the Sadad PC-POS library (Sadad.PcPos.Core), which no registry serves.
using PosStubs;

namespace Sadad.PcPos.Core
{
    public enum PcPosConnectionType { Lan }

    /// <summary>How far a transaction got; PcPosStatusCode is its number.</summary>
    public enum PcPosStatus { None, Connected, Sent, Waiting, Answered }

    public class PcPosBusiness
    {
        public int Port { get; set; }
        public string Ip { get; set; }
        public PcPosConnectionType ConnectionType { get; set; }
        public string Amount { get; set; }
        public int[] RetryTimeOut { get; set; }

        /// <summary>The first entry is the wait for the reply.</summary>
        public int[] ResponseTimeOut { get; set; } = { 60000 };

        public PosResult SyncSaleTransaction()
        {
            var reply = TerminalLink.Sale(Ip, Port, Amount, null, ResponseTimeOut[0]);
            return new PosResult
            {
                PcPosStatus = PcPosStatus.Answered,
                PcPosStatusCode = (int)PcPosStatus.Answered,
                ResponseCode = reply["RC"],
                ResponseCodeMessage = TerminalLink.Describe(reply["RC"]),
                OrderId = reply["TR"],
                Amount = reply["AM"],
                Rrn = reply["RN"],
                TransactionNo = reply["TR"],
                TransactionDate = reply["TI"],
                MerchantId = reply["MR"],
                TerminalId = reply["TM"],
                CardNo = reply["PN"]
            };
        }
    }

    public class PosResult
    {
        public int PcPosStatusCode { get; set; }
        public PcPosStatus PcPosStatus { get; set; }
        public string ResponseCode { get; set; }
        public string ResponseCodeMessage { get; set; }
        public string OptionalField { get; set; }
        public string OrderId { get; set; }
        public string Amount { get; set; }
        public string Rrn { get; set; }
        public string TransactionNo { get; set; }
        public string TransactionDate { get; set; }
        public string MerchantId { get; set; }
        public string TerminalId { get; set; }
        public string CardNo { get; set; }
    }
}
