/*
 * Data row with no logic for one calendar entry: a CalendarDate, a name, a CalendarType string and
 * an integer CalendarDuration; Setting04Join adds no members.
 */
using System;
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    ///交易日行事曆
    /// </summary>
    public class Setting04Entity : EntityBase
    {
        public DateTime CalendarDate
        {
            get;
            set;
        }

        public string CalendarName
        {
            get;
            set;
        }

        public string CalendarType
        {
            get;
            set;
        }

        public int CalendarDuration
        {
            get;
            set;
        }

        
    }


    public class Setting04Join : Setting04Entity
    {
    }

}
