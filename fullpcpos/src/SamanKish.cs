/*
 * Sends one sale to the terminal at the given IP through PosConfig and reports, as JSON, only
 * whether SendToPos returned true. Only Success and a fixed message are set; the response model is
 * a field, so one instance reuses it and each call overwrites both values.
 */
using PosBankLib.BLL;
using PosBankLib.BLL.CommonType;
using PosBankLib.Class;
using System;
using System.Web.Script.Serialization;

namespace fullpcpos
{
    class SamanKish
    {
        private BankType _bank;
        private MediaType _protocol;
        private ResponseModel response = new ResponseModel();

        public string Sale(string ip, int port,long amount)
        {
            this._protocol = MediaType.Network;
            this._bank = BankType.Saman;
            string retString = String.Empty;
           
            PosConfig pos = new PosConfig();
            if (pos.SendToPos(this._bank, this._protocol, amount,5000, "", ip, "", "", "", "", ref retString))
            {
                response.Success = true;
                response.Message = "پرداخت موفق آمیز کارتخوان";
            }
            else
            {
                response.Success = false;
                response.Message = "خطا در پرداخت کارتخوان";
            }

            var json = new JavaScriptSerializer().Serialize(response);
            return json;
        }

    }
}
