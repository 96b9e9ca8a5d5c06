using JalbeBex.Model;

namespace JalbeBex.Util
{
    /// <summary>
    /// Futures/options expiry dates: the monthly contract expires on the third Wednesday of its
    /// month, the weekly ones on the other Wednesdays; an expiry that falls on a holiday moves to
    /// the next trading day.
    /// </summary>
    public static class ExchangeUtil
    {
        public static List<HolidayModel> listHoliday;

        /// <summary>
        /// Expiry of the front monthly contract: this month's, or next month's once this month's has
        /// passed.
        /// </summary>
        public static DateTime GetMonthExpDate(DateTime now)
        {
            DateTime expDate = ToTradeDay(GetWednesday(now.Year, now.Month, 3));
            if (now.Date > expDate)
            {
                DateTime next = new DateTime(now.Year, now.Month, 1).AddMonths(1);
                expDate = ToTradeDay(GetWednesday(next.Year, next.Month, 3));
            }
            return expDate;
        }

        /// <summary>
        /// The nearest expiry on or after today; week is set to that Wednesday's ordinal in its month.
        /// </summary>
        public static DateTime GetWeekExpDate(ref int week, DateTime now)
        {
            DateTime wednesday = now.Date.AddDays(((int)DayOfWeek.Wednesday - (int)now.DayOfWeek + 7) % 7);
            // A Wednesday moved past a holiday may still be ahead when today is later in that week.
            DateTime lastWednesday = wednesday.AddDays(-7);
            if (ToTradeDay(lastWednesday) >= now.Date)
            {
                wednesday = lastWednesday;
            }
            week = (wednesday.Day - 1) / 7 + 1;
            return ToTradeDay(wednesday);
        }

        /// <summary>
        /// Fills week5ExpDate with the expiry ("yyyy/MM/dd") of this month's fifth Wednesday when the
        /// month has one that is still ahead, else "".
        /// </summary>
        public static DateTime GetWeek5ExpDate(ref string week5ExpDate, DateTime now)
        {
            week5ExpDate = "";
            DateTime wednesday = GetWednesday(now.Year, now.Month, 5);
            if (wednesday.Month != now.Month || ToTradeDay(wednesday) < now.Date)
            {
                return DateTime.MinValue;
            }
            DateTime expDate = ToTradeDay(wednesday);
            week5ExpDate = expDate.ToString("yyyy/MM/dd");
            return expDate;
        }

        private static DateTime GetWednesday(int year, int month, int ordinal)
        {
            DateTime first = new DateTime(year, month, 1);
            return first.AddDays(((int)DayOfWeek.Wednesday - (int)first.DayOfWeek + 7) % 7 + (ordinal - 1) * 7);
        }

        private static DateTime ToTradeDay(DateTime date)
        {
            while (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday || IsHoliday(date))
            {
                date = date.AddDays(1);
            }
            return date;
        }

        private static bool IsHoliday(DateTime date)
        {
            return listHoliday != null && listHoliday.Any(h => date >= h.CalendarDate.Date && date < h.CalendarDate.Date.AddDays(Math.Max(h.CalendarDuration, 1)));
        }
    }
}
