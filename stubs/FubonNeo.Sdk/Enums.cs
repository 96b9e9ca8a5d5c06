// Stand-in for the broker's SDK and host (sign-in, order routing, accounting), which cannot be
// had here. Only the enum members that the callers use are defined.
namespace FubonNeo.Sdk
{
    public enum BsAction
    {
        Buy,
        Sell
    }

    public enum CallPut
    {
        Call,
        Put
    }

    public enum FutOptMarketType
    {
        Option,
        OptionNight
    }

    public enum FutOptOrderType
    {
        New,
        Close
    }

    public enum TimeInForce
    {
        ROD,
        IOC,
        FOK
    }

    public enum FutOptPriceType
    {
        Limit
    }
}
