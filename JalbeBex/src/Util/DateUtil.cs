using JalbeBex.Model;
using System.Globalization;

namespace JalbeBex.Util
{
    public static class DateUtil
    {
        /// <summary>
        /// Now as "yyyy/MM/dd HH:mm:ss", the text that time tokens carry.
        /// </summary>
        public static string GetNowDateTime()
        {
            return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// end - start in the given unit; negative when end is earlier.
        /// </summary>
        public static double DateDiff(DateDiffCompareTypeEnum unit, DateTime start, DateTime end)
        {
            TimeSpan span = end - start;
            switch (unit)
            {
                case DateDiffCompareTypeEnum.Year: return end.Year - start.Year;
                case DateDiffCompareTypeEnum.Month: return (end.Year - start.Year) * 12 + end.Month - start.Month;
                case DateDiffCompareTypeEnum.Day: return span.TotalDays;
                case DateDiffCompareTypeEnum.Hour: return span.TotalHours;
                case DateDiffCompareTypeEnum.Minute: return span.TotalMinutes;
                default: return span.TotalSeconds;
            }
        }
    }
}
