/*
 * Market symbols for the weighted index, the near-month index futures and two option markets, each
 * with a Chinese label.
 */
using System.ComponentModel;

namespace Solvitix.Syralor.Shared.Model.Enums
{
    public enum SymbolCodeEnum
    {
        [Description("加權指數")]
        TWII,
        [Description("台指近期貨市")]
        TX00,
        [Description("小型台指近期貨市")]
        MTX00,
        [Description("台灣證卷交易所大盤型選擇權")]
        TXO,
        [Description("櫃買中心市場選擇權")]
        TWO,
    }
}
