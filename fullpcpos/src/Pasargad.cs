/*
 * Runs a synchronous sale through a PcPosClassLibrary PCPOS built from the port and IP, maps the
 * returned RecievedData into a ResponseModel, and returns it as JSON. The connection is closed
 * after serialization on success and before rethrowing on failure.
 */
using System;
using System.Web.Script.Serialization;

namespace fullpcpos
{
    class Pasargad
    {
        public  string Sale(string ip, int port, long amount)
        {
            PcPosClassLibrary.PCPOS pc = null;
            ResponseModel data = new ResponseModel();
            try
            {
                pc = new PcPosClassLibrary.PCPOS(port, ip);
                // SyncSale returns the terminal's result directly; a null result leaves every
                // model field at its default, so Success stays false.
                PcPosClassLibrary.RecievedData recData = pc.SyncSale(amount);
                if (recData != null)
                {
                        // Only ErrorCode 0 sets Success; ErrorCode and ErrorMessage are copied
                        // through unchanged.
                        if (recData.ErrorCode == 0)
                            data.Success = true;
                        data.RefrenceNumber = recData.ReferenceNumber;
                        data.TrackNumber = recData.Stan;
                        data.CardNumber = recData.CardNumber;
                        data.Code = recData.ErrorCode;
                        data.Message = recData.ErrorMessage;
                        data.TerminalId = recData.TerminalCode;
                        data.MerchantId = recData.MerchantCode;
                        data.DateTime = recData.Date;
                        data.PaymentAmount = recData.Amount;
                }
            }
            catch (Exception e)
            {
                data.Success = false;
                data.Message = "خطا در اتصال به کارتخوان";
                // The null-conditional is needed because the constructor itself may throw, leaving
                // pc null.
                pc?.Close();
                throw;
            }

            var json = new JavaScriptSerializer().Serialize(data);

            pc.Close();
            return json;
        }
    }
}
