/*
 * Exchange codes; TW is the only one, labelled with its covered markets.
 */
using System.ComponentModel;

namespace Solvitix.Syralor.Shared.Model.Enums
{
    public enum ExchangeEnum
    {
        [Description("TWSE.OTC.FUTURE.OPTIONS(券商代碼)")]
        TW,
    }
}
