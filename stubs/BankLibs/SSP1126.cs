// Stand-in for the Saman PC-POS library (SSP1126.PcPos), which no registry serves. SetLan takes no
// port, so this stand-in reaches the terminal at port 8888.
using System;
using PosStubs;
using SSP1126.PcPos.Infrastructure;

namespace SSP1126.PcPos.Infrastructure
{
    public enum ResponseLanguage { Persain }

    public enum AsyncType { Asynchronous }

    public enum TransactionType { Purchase }
}

namespace SSP1126.PcPos.BaseClasses
{
    public class PosResult
    {
        public string ResponseCode { get; set; }
        public string ResponseDescription { get; set; }
        public string TraceNumber { get; set; }
        public string RRN { get; set; }
        public string CardNumberMask { get; set; }
        public string TxnDate { get; set; }
    }

    public class PcPosFactory : IDisposable
    {
        public const int Port = 8888;

        string ip;
        int timeOut;
        bool disposed;

        public event Action<PosResult> CardSwiped;
        public event Action<PosResult> PosResultReceived;

        public void SetLan(string ip)
        {
            this.ip = ip;
        }

        /// <summary>timeOut is the wait for the reply, in seconds.</summary>
        public void Initialization(ResponseLanguage language, int timeOut, AsyncType asyncType)
        {
            this.timeOut = timeOut;
        }

        /// <summary>
        /// Sends amount with additionalData as the receipt text and returns the result. After Dispose
        /// it throws.
        /// </summary>
        public PosResult PcStarterPurchase(string amount, string totalAmount, string additionalData, string payerId, string billId,
            string[] accounts, string[] shares, int installments, string extraData, long orderId)
        {
            if (disposed)
                throw new ObjectDisposedException(nameof(PcPosFactory));
            var reply = TerminalLink.Sale(ip, Port, amount, additionalData, timeOut * 1000);
            var result = new PosResult
            {
                ResponseCode = reply["RC"],
                ResponseDescription = TerminalLink.Describe(reply["RC"]),
                TraceNumber = reply["TR"],
                RRN = reply["RN"],
                CardNumberMask = reply["PN"],
                TxnDate = reply["TI"]
            };
            CardSwiped?.Invoke(result);
            PosResultReceived?.Invoke(result);
            return result;
        }

        public TransactionType GetTransactionType()
        {
            return TransactionType.Purchase;
        }

        public void Dispose()
        {
            disposed = true;
        }
    }
}
