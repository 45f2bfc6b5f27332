/*
 * Each enum has one member, Saman and Network, the values PosConfig.SendToPos takes.
 */
namespace PosBankLib.BLL.CommonType
{
    public enum BankType
    {
        Saman
    }

    public enum MediaType
    {
        Network
    }
}
