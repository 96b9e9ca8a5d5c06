/*
 * Builds option and futures symbol codes from contract data with static string conversions.
 */
using QuoteSocket.Models;

namespace QuoteSocket.Business;

public class SymbolBusiness
{
    /// <summary>
    ///     轉換成富邦台指選擇權的商品代號
    /// </summary>
    public static string ConvertToFubonOptionSymbol(OptionSymbol opt, string callPut)
    {
        // Takes characters 2 to 5 of LastTradeDay; for example "20240117" gives "2401", so product
        // TXO, strike 18000 and callPut "C" give "TXO.18000.2401.C".
        var yearMonth = opt.LastTradeDay.Substring(2, 4);
        return $"{opt.Product}.{opt.StrikePrice}.{yearMonth}.{callPut}";
    }

    /// <summary>
    ///     轉換為期貨月份英文代號
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException"></exception>
    public static string GetFutureMonthEngCode(DateTime expDate)
    {
        // The month maps to a letter from A to L, and the last digit of the year is appended; for
        // example March 2025 gives "C5".
        return expDate.Month switch
        {
            1 => "A",
            2 => "B",
            3 => "C",
            4 => "D",
            5 => "E",
            6 => "F",
            7 => "G",
            8 => "H",
            9 => "I",
            10 => "J",
            11 => "K",
            12 => "L",
            _ => throw new ArgumentOutOfRangeException("Month", "Month must be between 1 and 12.")
        } + (expDate.Year % 10);
    }

    public static string ConvertYyyyMmToCallPutEngYear(string yyyyMM, string callPut)
    {
        // Text that is not digits makes int.Parse throw a FormatException.
        if (yyyyMM.Length != 6) throw new ArgumentException("yyyyMM 格式錯誤");

        int year = int.Parse(yyyyMM.Substring(0, 4));
        int month = int.Parse(yyyyMM.Substring(4, 2));

        string letter = "";

        // Calls use A to L and puts use M to X for January to December. Any other callPut leaves
        // the letter empty, so only the year digit is returned and the month is never checked.
        if (callPut == "Call")
        {
            letter = month switch
            {
                1 => "A",
                2 => "B",
                3 => "C",
                4 => "D",
                5 => "E",
                6 => "F",
                7 => "G",
                8 => "H",
                9 => "I",
                10 => "J",
                11 => "K",
                12 => "L",
                _ => throw new ArgumentOutOfRangeException("month", "Month must be between 1 and 12.")
            };
        }
        else if (callPut == "Put")
        {
            letter = month switch
            {
                1 => "M",
                2 => "N",
                3 => "O",
                4 => "P",
                5 => "Q",
                6 => "R",
                7 => "S",
                8 => "T",
                9 => "U",
                10 => "V",
                11 => "W",
                12 => "X",
                _ => throw new ArgumentOutOfRangeException("month", "Month must be between 1 and 12.")
            };
        }

        // For example "202403" with "Put" gives month 3, letter "O" and year digit 4, so the
        // result is "O4".
        letter += (year % 10).ToString(); // 最後一位年份數字

        return letter;
    }
}
