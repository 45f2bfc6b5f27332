/*
 * Holds one sale's outcome in the single shape every Sale method fills and serializes to JSON, so
 * callers see the same fields whatever the terminal class.
 */
using System;

namespace fullpcpos
{
    class ResponseModel
    {
        public bool Success { get; set; }

        public int Code { get; set; }

        public string Message { get; set; }

        public string InvoiceNumber { get; set; }

        public string PaymentAmount { get; set; }

        public string RefrenceNumber { get; set; }

        public string TrackNumber { get; set; }

        public string DateTime { get; set; }

        public string MerchantId { get; set; }

        public string TerminalId { get; set; }

        public string CardNumber { get; set; }
    }
}
