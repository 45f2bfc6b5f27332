/*
 * Runs a purchase on a networked payment terminal through the SSP1126 PcPosFactory and reports it
 * as a yes/no result with a message. One PcPosFactory is created with the control and reused by
 * every PayPrice call; the constructor hooks its CardSwiped and PosResultReceived events. PayPrice
 * points the factory at the terminal's IP, initialises it with Persian responses, the timeout and
 * asynchronous mode, starts the purchase, and reads the returned PosResult directly. Response code
 * "00" fills SuccessMsg from the result's trace, reference, masked card and date fields; any other
 * code, or no result at all, fills ErrorMsg.
 */
using System;
using System.Windows.Forms;
using SSP1126.PcPos.BaseClasses;
using SSP1126.PcPos.Infrastructure;
using PosBankLib.Properties;

namespace PosBankLib.BLL
{
    public partial class SamanLan : UserControl
    {
        public bool IsError { get; set; }
        public string ErrorMsg { get; set; }

        public string SuccessMsg { get; set; }
        /// <summary>
        /// Set by the CardSwiped handler from the factory's current transaction type.
        /// </summary>
        SSP1126.PcPos.Infrastructure.TransactionType _tracsactionType;
        PcPosFactory terminalSaman = new PcPosFactory();
       
         
        public SamanLan()
        {
            InitializeComponent();

            terminalSaman.CardSwiped += _PosClient_CardSwiped;
            terminalSaman.PosResultReceived += _PosClient_PosResultReceived;

        }

        void _PosClient_PosResultReceived(PosResult posResult)
        {

        }

        void _PosClient_CardSwiped(PosResult posResult)
        {
            _tracsactionType = terminalSaman.GetTransactionType();
        }


        /// <summary>
        /// Returns true only for response code "00". Error receives SuccessMsg, ErrorMsg or the
        /// exception message. terminalSaman serves each payment and is disposed with the control.
        /// </summary>
        public bool PayPrice(long PayPrice, int TimeOut, string AdditionalText, string PosIp, string TerminalID, ref string Error)
        {
            try
            {

                bool Result = false;
                // IsError is cleared so a previous failure on this control does not mark this
                // payment as an error at the end; SuccessMsg and ErrorMsg keep old values but are
                // read only when their flag or Result is set.
                IsError = false;
                string TermID = "";
                // A zero timeout is replaced by 30 before it reaches Initialization.
                if (TimeOut == 0) TimeOut = 30;
               
                if (TerminalID == null || TerminalID == string.Empty)
                    TermID = string.Empty;
                else
                    TermID = TerminalID;

                // The shared factory is given this call's IP and timeout on every payment.
                terminalSaman.SetLan(PosIp);
                terminalSaman.Initialization(SSP1126.PcPos.Infrastructure.ResponseLanguage.Persain
                             , TimeOut, AsyncType.Asynchronous);

                // The amount is passed as its decimal string in the first two arguments; receipt
                // text, when given, goes in as the XML from AdditionalData, otherwise as an empty
                // string.
                PosResult posResult = terminalSaman.PcStarterPurchase(PayPrice.ToString(), PayPrice.ToString()
                             , ((AdditionalText != null) ? AdditionalData(AdditionalText) : string.Empty), "", "", null, null, 0, null, -1L);

                if (posResult != null)
                {

                    if (posResult.ResponseCode == "00")
                    {

                        // Off the UI thread the assignments run through Invoke, which waits for
                        // the delegate to finish, so Result and SuccessMsg are set before they are
                        // read below.
                        if (this.InvokeRequired)
                            this.Invoke(new MethodInvoker(
                                delegate ()
                                {
                                    Result = true;
                                    SuccessMsg = string.Format(@"پیگیری: {0} مرجع: {1} شماره کارت:{2}  تاریخ:{3}", posResult.TraceNumber, posResult.RRN, posResult.CardNumberMask, posResult.TxnDate ?? string.Empty);
                                }));
                        else
                        {
                            Result = true;
                            SuccessMsg = string.Format(@"پیگیری: {0} مرجع: {1} شماره کارت:{2}  تاریخ:{3}", posResult.TraceNumber, posResult.RRN, posResult.CardNumberMask, posResult.TxnDate ?? string.Empty);
                        }
                    }
                    else
                    {
                        // A failure takes the terminal's own ResponseDescription as the error
                        // text, through Invoke when called off the UI thread.
                        if (this.InvokeRequired)
                            this.Invoke(new MethodInvoker(
                                delegate ()
                                {
                                    ErrorMsg = posResult.ResponseDescription;
                                    IsError = true;
                                    Result = false;
                                }));
                        else
                        {
                            ErrorMsg = posResult.ResponseDescription;
                            IsError = true;
                            Result = false;
                        }
                    }
                }
                else
                {
                    // No PosResult at all is reported with the errTerminalID resource text.
                    ErrorMsg = Properties.Resources.errTerminalID;
                    IsError = true;
                    Result = false;

                }
                // Each branch above sets either IsError or Result, so Error gets the failure or
                // the success text.
                if (IsError)
                    Error = ErrorMsg;
                else if (Result)
                    Error = SuccessMsg;

                return Result;
            }
            catch (Exception ex)
            {
                // Any exception, including from SetLan or Initialization, returns false with the
                // exception message.
                Error = ex.Message;
                return false;
            }

        }


        /// <summary>
        /// Wraps the receipt text in a one-item print list for the terminal; SecurityElement.Escape
        /// replaces XML special characters, so "A&amp;B" becomes "A&amp;amp;B" and cannot break the
        /// markup.
        /// </summary>
        private string AdditionalData(string txtAdditionalData)
        {
            return
              @"<?xml version=""1.0"" encoding=""utf-16""?>" +
              @"<List>" +
              "<print>" +
              "<item> مشخصات فروشگاه </item>" +
              "<value>" + System.Security.SecurityElement.Escape(txtAdditionalData) + "</value>" +
              "<alignment>2</alignment>" +
              "<receipttype>2</receipttype>" +
              "</print>" +
              "</List>" +
              "";
        }
    }
}
