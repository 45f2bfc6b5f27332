/*
 * Runs a synchronous sale through a PcPosBusiness object held per instance and returns the result
 * as JSON. Sale resets the static flags and messages, configures the LAN connection and timeouts,
 * and calls SyncSaleTransaction; CheckResponse then decides success and fills the static ErrorMsg
 * or SuccessMsg, which Sale copies over the library's own response message. The static state is
 * shared by all instances, so it reflects only the most recent sale.
 */
using Sadad.PcPos.Core;
using System;

namespace fullpcpos
{
    using System.Web.Script.Serialization;

    class Sadad
    {
        #region Variables, Class, for unity PC POS

        private PcPosBusiness pcpos = new PcPosBusiness();

        public static bool IsError { get; set; }

        public static string ErrorMsg { get; set; }


        public static bool IsSuccess { get; set; }

        public static string SuccessMsg { get; set; }
        #endregion



        public string Sale(string myip, int myport, long myamount)
        {
            ResponseModel data = new ResponseModel();
            IsError = false;
            IsSuccess = false;
            ErrorMsg = string.Empty;
            SuccessMsg = string.Empty;
            try
            {
                pcpos.Port = myport;
                pcpos.Ip = myip;
                pcpos.ConnectionType = PcPosConnectionType.Lan;
                pcpos.Amount = myamount.ToString();
                pcpos.RetryTimeOut = new int[] { 5000, 5000, 5000 };
                pcpos.ResponseTimeOut = new int[] { 60000, 5000, 5000 };
                PosResult result = pcpos.SyncSaleTransaction();
                if (result != null)
                {
                    data.Success = CheckResponse(result);
                    data.Message = result.ResponseCodeMessage;
                    data.InvoiceNumber = result.OrderId;
                    data.PaymentAmount = result.Amount;
                    data.RefrenceNumber = result.Rrn;
                    data.TrackNumber = result.TransactionNo;
                    data.DateTime = result.TransactionDate;
                    data.MerchantId = result.MerchantId;
                    data.TerminalId = result.TerminalId;
                    data.CardNumber = result.CardNo;
                    // Message is overwritten here with the text CheckResponse built, so the
                    // library's ResponseCodeMessage is not what the caller finally sees.
                    if (!IsSuccess)
                    {
                        data.Message = ErrorMsg;
                    }
                    else
                    {
                        data.Message = SuccessMsg;
                    }
                }
            }
            catch (Exception e)
            {
                data.Success = false;
                data.Message = "خطا در اتصال به کارتخوان";
                throw;
            }

            var json = new JavaScriptSerializer().Serialize(data);
            return json;
        }

        /// <summary>
        /// Success needs both the status code, after NUL characters are removed, to equal "4" and
        /// ResponseCode to equal "00"; either alone fails. On failure the message is OptionalField
        /// when it is non-empty, otherwise the status text, followed by a newline and the status
        /// code.
        /// </summary>
        private static bool CheckResponse(PosResult result)
        {
            string StatusCode = result.PcPosStatusCode.ToString();
            if (!string.IsNullOrEmpty(StatusCode))
            {
                StatusCode = RemoveNoise(StatusCode);
            }

            bool isTransactionOk = StatusCode == "4" && result.ResponseCode == "00";

            if (!isTransactionOk)
            {
                string ErrorMsgText = result.PcPosStatus.ToString();
                SuccessMsg = string.Empty;
                if (!string.IsNullOrEmpty(result.OptionalField))
                {
                    ErrorMsgText = result.OptionalField;
                }
                ErrorMsgText = RemoveNoise(ErrorMsgText);

                ErrorMsg = ErrorMsgText + Environment.NewLine + StatusCode;
            }
            else
            {
                ErrorMsg = string.Empty;
                // For example an Rrn of "123456" and a TransactionNo of "78" give "123456-78".
                SuccessMsg = RemoveNoise(result.Rrn) + "-" + RemoveNoise(result.TransactionNo);
            }

            IsSuccess = isTransactionOk;
            IsError = !isTransactionOk;
            return isTransactionOk;
        }

        /// <summary>
        /// Strips embedded NUL characters, which would otherwise remain in the strings taken from
        /// the device result.
        /// </summary>
        private static string RemoveNoise(string str)
        {
            str = str.Replace("\0", string.Empty);
            return str;
        }
    }

}
