/*
 * Drives a card payment on a network payment terminal through the Intek PCPOS library and turns
 * the terminal's reply into a yes/no result with a message. PayPrice builds a fresh PCPOS object
 * for each call, attaches ResponseReady to its GetResponse event, sends the transaction, then
 * loops until ResponseReady or the deadline sets IsSuccess or IsError. ResponseReady reads a
 * two-character response code from the reply and fills SuccessMsg or ErrorMsg, using
 * GetResponseMessage to map failure codes to resource texts. Both methods read and write the flags
 * and messages as instance properties, which is how the reply reaches the waiting loop.
 */
using System;
using System.Windows.Forms;
using Intek.PcPosLibrary;
using PosBankLib.Properties;

namespace PosBankLib.BLL
{
    public partial class ParsianLan : UserControl
    {
        public bool IsError { get; set; }
        public string ErrorMsg { get; set; }

        public string SuccessMsg { get; set; }
        /// <summary>
        /// Parser used only on code "00", to turn the raw reply into the success text.
        /// </summary>
        PosBankLib.Class.Response response = new PosBankLib.Class.Response();
        public bool IsSuccess { get; set; }

        public ParsianLan()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sends the amount to the terminal over TCP and blocks until ResponseReady reports back or
        /// TimeOut passes. Returns true only for response code "00". Error receives the success text,
        /// the error text, or the exception message.
        /// </summary>
        public bool PayPrice(long PayPrice, int TimeOut, string AdditionalText, string PosIp, string TerminalID, int Port, ref string Error)
        {
            try
            {
                Intek.PcPosLibrary.PCPOS pcpos = new Intek.PcPosLibrary.PCPOS();
                // Both flags are cleared before sending so the wait loop below cannot end on a
                // result left over from an earlier payment on this control.
                IsSuccess = false;
                IsError = false;
                pcpos.ConnectionType = PCPOS.cnType.TCP;
                pcpos.Ip = PosIp;
                pcpos.Port = Port;
                pcpos.Currency = "364";
                pcpos.PrCode = "000000";
                // The amount goes to the terminal as its decimal digits, e.g. 150000 becomes
                // "150000".
                pcpos.Amount = Convert.ToString(PayPrice);
                if (TerminalID != null)
                    pcpos.TerminalID = TerminalID;
                // The receipt text gets a fixed Persian prefix; with null, R1Holder is left unset.
                if (AdditionalText != null)
                    pcpos.R1Holder = "مشخصات شرکت " + AdditionalText;
                // Apart from the timeout below, ResponseReady is the only code that sets IsSuccess
                // or IsError, so subscribing before send_transaction is what lets the loop finish.
                pcpos.GetResponse += new Intek.PcPosLibrary.PCPOS.ResponseEventHandler(ResponseReady);
                pcpos.send_transaction();
                // The wait ends with an error once TimeOut seconds (30 when it is 0) pass without a
                // reply.
                DateTime deadline = DateTime.Now.AddSeconds(TimeOut == 0 ? 30 : TimeOut);
                // Loops without sleeping until one flag turns true, checking the clock on each
                // pass.
                while (!IsSuccess && !IsError)
                {
                    if (DateTime.Now > deadline)
                    {
                        // A timeout reports the errTerminalID resource text as the error message.
                        ErrorMsg = Resources.errTerminalID;
                        IsError = true;
                    }
                }

                bool Result = false;
                if (IsError == true)
                {
                    // There is some error!
                    Error = ErrorMsg;
                }
                else
                {
                    // Successful
                    Error = SuccessMsg;
                }
                // ResponseReady sets IsError to the inverse of IsSuccess and the timeout sets only
                // IsError, so after the loop IsError alone decides the result.
                Result = !IsError;
                return Result;
            }
            catch (Exception ex)
            {
                // Any exception while setting up or sending comes back as false with the exception
                // text in Error.
                Error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Handles GetResponse: a reply of 16 characters or fewer leaves the code empty, which
        /// counts as a failure, as does any code other than "00".
        /// </summary>
        void ResponseReady(string raw_response)
        {
            string respCode = string.Empty;
            string respMassage = string.Empty;
            // Result for Transaction
            if (raw_response.Length > 16)
            {
                // The code is the two characters at offsets 14 and 15; e.g. a reply whose 15th and
                // 16th characters are "51" gives code "51" and the errIntekResp51 text.
                respCode = raw_response.Substring(14, 2);
                respMassage = GetResponseMessage(respCode);
            }

            if (respCode == "00")
            {
                try
                {
                    // If parsing the reply throws, the payment still counts as successful and the
                    // generic strSuccessful text is used instead.
                    SuccessMsg = response.GetParsedResp(raw_response);
                }
                catch (Exception)
                {
                    SuccessMsg = Resources.strSuccessful;
                }
            }
            else
            {
                ErrorMsg = respMassage;
            }
            // Exactly one of the two flags ends true here, which stops the wait loop in PayPrice.
            IsSuccess = (respCode == "00");
            IsError = !IsSuccess;
        }

        /// <summary>
        /// An unlisted or non-numeric code, such as "A1", gives errPos.
        /// </summary>
        private static string GetResponseMessage(string respCode)
        {
            string Result = string.Empty;
            short code;
            // A failed parse leaves code at 0, which no case matches, so it falls to errPos; a
            // leading zero is dropped, so "05" becomes 5 and also gives errPos.
            Int16.TryParse(respCode, out code);
            switch (code)
            {
                case 12:
                    Result = Resources.errIntekResp12;
                    break;
                case 34:
                    Result = Resources.errIntekResp34;
                    break;
                case 50:
                    Result = Resources.errIntekResp50;
                    break;
                case 51:
                    Result = Resources.errIntekResp51;
                    break;
                case 54:
                    Result = Resources.errIntekResp54;
                    break;
                case 55:
                    Result = Resources.errIntekResp55;
                    break;
                case 56:
                    Result = Resources.errIntekResp56;
                    break;
                case 58:
                    Result = Resources.errIntekResp58;
                    break;
                case 61:
                    Result = Resources.errIntekResp61;
                    break;
                case 65:
                    Result = Resources.errIntekResp65;
                    break;
                case 99:
                    Result = Resources.errIntekResp99;
                    break;
                default:
                    Result = Resources.errPos;
                    break;
            }
            return Result;
        }
    }
}
