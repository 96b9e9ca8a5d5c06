/*
 * Asset kinds: stock, index, ETF, future and option, each with a Chinese label in Description.
 */
using System.ComponentModel;

namespace Solvitix.Syralor.Shared.Model.Enums
{
    public enum AssetTypeEnum
    {
        [Description("股票")]
        Stock,
        [Description("指數")]
        Index,
        [Description("ETF")]
        ETF,
        [Description("期貨")]
        Future,
        [Description("選擇權")]
        Option,
    }
}
