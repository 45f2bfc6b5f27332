/*
 * Runs one synchronous card sale on a LAN-connected PCPos terminal and returns the outcome as a
 * JSON ResponseModel. Sale opens the connection, waits for the payment result, copies it field by
 * field into the model, and stops the connection on both the normal path and the failing path.
 */
using System;
using System.Timers;
using System.Web.Script.Serialization;

namespace fullpcpos
{
    class AsanPardakht
    {
       
        public  string Sale(string ip, int port, long amount)
        {
            PosInterface.PCPos pc = null;
            ResponseModel data = new ResponseModel();
            try
            {
                pc = new PosInterface.PCPos();
                pc.InitLAN(ip, port);
                // 2*30000 gives 60000 ms, one minute per transaction, the same wait the other
                // classes use.
                pc.TimeOutPerTransaction = 2*30000;
                var result = pc.DoSyncPayment(amount.ToString(), "", "", default(DateTime).Date);
                if (result != null)
                {
                    // Only ErrorCode 0 marks success; any other code leaves Success false but is
                    // still copied out with its message.
                    if (result.ErrorCode == 0)
                        data.Success = true;
                    data.Code = result.ErrorCode;
                    data.Message = result.ErrorMsg;
                    data.InvoiceNumber = result.InvoiceNumber;
                    data.PaymentAmount = result.PaymentAmount;
                    data.RefrenceNumber = result.RRN;
                    data.TrackNumber = result.Stan;
                    data.DateTime = result.DateTime;
                    data.MerchantId = result.MerchantId;
                    data.TerminalId = result.TerminalId;
                    data.CardNumber = result.CardNumber;
                }
            }
            catch (Exception e)
            {
                data.Success = false;
                data.Message = "خطا در اتصال به کارتخوان";
                pc?.Stop();
                throw;
            }

            var json = new JavaScriptSerializer().Serialize(data);

            pc.Stop();
            return json;
        }


    }
}
