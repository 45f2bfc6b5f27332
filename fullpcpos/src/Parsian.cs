/*
 * Sends one sale to a LAN terminal through a PCPOS library object whose reply arrives through the
 * GetResponse event instead of as a return value. Sale resets the static IsSuccess and IsError
 * flags, subscribes ResponseReady, sends, then spins until ResponseReady or the deadline sets a
 * flag. ResponseReady turns the raw reply into a two-character code and a message kept in static
 * properties and the responseCode field, which Sale then reads together with the library's parsed
 * fields to fill the ResponseModel. Because the flags and messages are static, every instance
 * shares them.
 */
using System;
using System.Web.Script.Serialization;
using static Intek.PcPosLibrary.PCPOS;

namespace fullpcpos
{
    class Parsian
    {
        #region Variables, Class, for unity PC POS

        private PosBankLib.Class.Response response = new PosBankLib.Class.Response();

        public static bool IsError { get; set; }

        public static bool IsSuccess { get; set; }
        public static string ErrorMsg { get; set; }

        public static string SuccessMsg { get; set; }

        private string responseCode;
        #endregion

        /// <summary>
        /// Reads the response code from characters 14 and 15 only when the reply is longer than 16
        /// characters; for example a 20-character reply with "00" there sets IsSuccess. A shorter
        /// reply leaves the code empty, so it counts as an error with an empty ErrorMsg.
        /// </summary>
        private void ResponseReady(string raw_response)
        {
            string ResponseCode = String.Empty, ResponseMessage = String.Empty;
            if (raw_response.Length > 16)
            {
                ResponseCode = raw_response.Substring(14, 2);
                ResponseMessage = GetResponseMessage(ResponseCode);
            }

            if (ResponseCode == "00")
            {
                SuccessMsg = "تراکنش موفق";
            }
            else
            {
                ErrorMsg = ResponseMessage;
            }

            responseCode = ResponseCode;
            IsSuccess = ResponseCode == "00";

            IsError = !IsSuccess;
        }

        /// <summary>
        /// Maps a few known codes to fixed messages; every other code, including an empty one,
        /// falls to the default message.
        /// </summary>
        private static string GetResponseMessage(string respCode)
        {
            string Result = String.Empty;

            switch (respCode)
            {
                case "51":
                    Result = "موجودی کافی نیست";
                    break;
                case "55":
                    Result = "رمز اشتباه است";
                    break;
                case "57":
                    Result = "تراکنش غیرمجاز";
                    break;
                case "58":
                    Result = "پذیرنده غیرمجاز";
                    break;
                case "75":
                    Result = "ورود رمز اشتباه بیش از حد مجاز";
                    break;
                default:
                    Result = "خطای تراکنش";
                    break;
            }

            return Result;
        }

        public string Sale(string ip, int port, long amount)
        {
            ResponseModel data = new ResponseModel();
            try
            {
                Intek.PcPosLibrary.PCPOS pcpos = new Intek.PcPosLibrary.PCPOS();
                // The flags are cleared before sending so that a result left over from an earlier
                // sale cannot end the wait at once.
                IsSuccess = false;
                IsError = false;
                pcpos.ConnectionType = Intek.PcPosLibrary.PCPOS.cnType.LAN;
                pcpos.Ip = ip;
                pcpos.Port = port;
                pcpos.Currency = "364";
                pcpos.PrCode = "000000";
                pcpos.Amount = amount.ToString();
                // The handler is attached before send_transaction so that a reply cannot arrive
                // unobserved.
                pcpos.GetResponse += ResponseReady;
                pcpos.send_transaction();
                // The loop ends when ResponseReady sets one of the two flags, or with an error after
                // 60000 ms without a reply, the wait the other banks use.
                DateTime deadline = DateTime.Now.AddMilliseconds(60000);
                do
                {
                    if (DateTime.Now > deadline)
                    {
                        ErrorMsg = "خطا در اتصال به کارتخوان";
                        IsError = true;
                    }
                } while (!(IsSuccess || IsError));
                if (!IsSuccess)
                {
                    data.Success = false;
                    data.Message = ErrorMsg;
                }
                else
                {
                    data.Success = true;
                    data.Message = SuccessMsg;
                }


                // A missing or non-numeric response code gives 0.
                int.TryParse(responseCode, out int code);
                data.Code = code;
                // Each getter's text carries a label prefix such as "SR = ", which Replace strips
                // to leave the bare value.
                data.InvoiceNumber = pcpos.Response.GetTrxnSerial().Replace("SR = ", "");
                data.PaymentAmount = pcpos.Response.GetAmount().Replace("AM = ", "");
                data.RefrenceNumber = pcpos.Response.GetTrxnRRN().Replace("RN = ", "");
                data.TrackNumber = pcpos.Response.GetTraceNo().ToString().Replace("TR = ", "");
                data.DateTime = pcpos.Response.GetTrxnDateTime().Replace("TI = ", "");
                data.MerchantId = "";
                data.TerminalId = pcpos.Response.GetTerminalID().Replace("TM = ", "");
                data.CardNumber = pcpos.Response.GetPANID().Replace("PN = ", "");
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
