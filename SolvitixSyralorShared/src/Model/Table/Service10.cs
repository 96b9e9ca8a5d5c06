/*
 * Data row with no logic for one contact message: the sender's name, email and phone text, an
 * integer MessageType, the message text, a CreateTime and a SourceIp string; Service10Join adds no
 * members.
 */
using System;
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    ///聯絡資訊
    /// </summary>
    public class Service10Entity : EntityBase
    {
        public string UserName
        {
            get;
            set;
        }

        public string UserEmail
        {
            get;
            set;
        }

        public string UserTel
        {
            get;
            set;
        }

        public int MessageType
        {
            get;
            set;
        }

        public string UserMessage
        {
            get;
            set;
        }

        /// <summary>
        /// Non-nullable, so a row built without it holds DateTime.MinValue.
        /// </summary>
        public DateTime CreateTime
        {
            get;
            set;
        }

        public string SourceIp
        {
            get;
            set;
        }

        
    }


    public class Service10Join : Service10Entity
    {
    }

}
