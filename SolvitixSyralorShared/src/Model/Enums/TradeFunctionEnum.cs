/*
 * The trade side, seller or buyer, with a Chinese label.
 */
using System.ComponentModel;

namespace Solvitix.Syralor.Shared.Model.Enums
{
    public enum TradeFunctionEnum
    {
        [Description("賣")]
        Seller,
        [Description("買")]
        Buyer,
    }
}
