/*
 * Performs a single goods-and-services debit through a POS_PC_v3 Connection over TCP/IP and
 * serializes the device's result into a ResponseModel JSON string. The Connection is configured
 * first and then passed to the Transaction constructor, so every setting must be in place before
 * the Transaction is built.
 */
using System;
using System.Web.Script.Serialization;

namespace fullpcpos
{
    class BehPardakht
    {
        public string Sale(string ip, int port, long amount)
        {

            ResponseModel data = new ResponseModel();

            POS_PC_v3.Transaction.Connection cc = new POS_PC_v3.Transaction.Connection();
            try
            {
                cc.CommunicationType = "tcp/ip";
                cc.POS_IP = ip;
                cc.POS_PORTtcp = port;
                cc.POSPC_TCPCOMMU_SocketRecTimeout = 2 * 30000;
                POS_PC_v3.Transaction debits = new POS_PC_v3.Transaction(cc);
                POS_PC_v3.Result result = debits.Debits_Goods_And_Service("0", "", "", amount.ToString(), "", "", "");
                if (result != null)
                {
                    // Here success is ReturnCode 100, not 0 as in the other classes, and
                    // ReasonCode becomes the message.
                    if (result.ReturnCode == 100)
                        data.Success = true;
                    data.Code = result.ReturnCode;
                    data.Message = result.ReasonCode;
                    data.InvoiceNumber = result.ReqID;
                    data.PaymentAmount = result.Amount;
                    data.RefrenceNumber = result.SerialTransaction;
                    data.TrackNumber = result.TraceNumber;
                    // Date and time arrive as separate values and are joined with one space into a
                    // single string.
                    data.DateTime = result.TransactionDate + " " + result.TransactionTime;
                    data.MerchantId = result.PcID;
                    data.TerminalId = result.TerminalNo;
                    data.CardNumber = result.PAN;
                }
            }
            catch (Exception e)
            {
                data.Message = "خطا در اتصال به کارتخوان";
                throw;
            }


            var json = new JavaScriptSerializer().Serialize(data);
            return json;
        }
    }

}
