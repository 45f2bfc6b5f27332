using PosBankLib.BLL.CommonType;

namespace PosBankLib.BLL
{
    public class PosConfig
    {
        /// <summary>
        /// Pays amount on the terminal at ip and hands back PayPrice's result, with its Error text in
        /// result. Saman over Network, the one bank and medium there are, pays through a new SamanLan.
        /// </summary>
        public bool SendToPos(BankType bank, MediaType media, long amount, int timeOut, string additionalText, string ip,
            string port, string terminalId, string merchantId, string serialPort, ref string result)
        {
            using (var saman = new SamanLan())
            {
                return saman.PayPrice(amount, timeOut, additionalText, ip, terminalId, ref result);
            }
        }
    }
}
