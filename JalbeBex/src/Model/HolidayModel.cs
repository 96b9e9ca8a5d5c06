namespace JalbeBex.Model
{
    /// <summary>
    /// An exchange holiday: its first day and how many days it lasts.
    /// </summary>
    public class HolidayModel
    {
        public DateTime CalendarDate { get; set; }
        public int CalendarDuration { get; set; }
    }
}
