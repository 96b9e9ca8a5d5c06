/*
 * Data row with no logic linking a UserId to a FutureAcct string. It also holds an OrderId,
 * TradeFunction text, a use period, an integer OrderAmt and an integer OrderStatus. Order01Join
 * adds the status name and the user's login id and name.
 */
using System;
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    ///帳號與期貨帳號
    /// </summary>
    public class Order01Entity : EntityBase
    {
        public string OrderId
        {
            get;
            set;
        }

        public int UserId
        {
            get;
            set;
        }

        public string FutureAcct
        {
            get;
            set;
        }

        public string TradeFunction
        {
            get;
            set;
        }

        /// <summary>
        /// Both times are non-nullable DateTime, so an unset value is DateTime.MinValue, not null.
        /// </summary>
        public DateTime UseStartTime
        {
            get;
            set;
        }

        public DateTime UseEndTime
        {
            get;
            set;
        }

        public int OrderAmt
        {
            get;
            set;
        }

        public int OrderStatus
        {
            get;
            set;
        }

        
    }


    public class Order01Join : Order01Entity
    {
        public string OrderStatusName
        {
            get;
            set;
        }

        /// <summary>
        /// Same names and types as on Aut01Entity, so a row combined with that user's data on
        /// UserId can carry them directly.
        /// </summary>
        public string UserLoginId
        {
            get;
            set;
        }

        public string UserName
        {
            get;
            set;
        }
    }

}
