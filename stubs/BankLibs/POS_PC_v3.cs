// Stand-in for the Beh Pardakht PC-POS library (POS_PC_v3), which no registry serves.
using PosStubs;

namespace POS_PC_v3
{
    public class Transaction
    {
        public class Connection
        {
            public string CommunicationType { get; set; }
            public string POS_IP { get; set; }
            public int POS_PORTtcp { get; set; }
            public int POSPC_TCPCOMMU_SocketRecTimeout { get; set; } = 60000;
        }

        readonly Connection connection;

        public Transaction(Connection connection)
        {
            this.connection = connection;
        }

        /// <summary>Charges amount; ReturnCode is 100 on approval, else the terminal's code.</summary>
        public Result Debits_Goods_And_Service(string requestId, string payerId, string billId, string amount, string account, string extra, string print)
        {
            var reply = TerminalLink.Sale(connection.POS_IP, connection.POS_PORTtcp, amount, null, connection.POSPC_TCPCOMMU_SocketRecTimeout);
            string[] dateTime = reply["TI"].Split(' ');
            return new Result
            {
                ReturnCode = reply["RC"] == "00" ? 100 : int.Parse(reply["RC"]),
                ReasonCode = TerminalLink.Describe(reply["RC"]),
                ReqID = reply["TR"],
                Amount = reply["AM"],
                SerialTransaction = reply["RN"],
                TraceNumber = reply["TR"],
                TransactionDate = dateTime[0],
                TransactionTime = dateTime[1],
                PcID = reply["MR"],
                TerminalNo = reply["TM"],
                PAN = reply["PN"]
            };
        }
    }

    public class Result
    {
        public int ReturnCode { get; set; }
        public string ReasonCode { get; set; }
        public string ReqID { get; set; }
        public string Amount { get; set; }
        public string SerialTransaction { get; set; }
        public string TraceNumber { get; set; }
        public string TransactionDate { get; set; }
        public string TransactionTime { get; set; }
        public string PcID { get; set; }
        public string TerminalNo { get; set; }
        public string PAN { get; set; }
    }
}
