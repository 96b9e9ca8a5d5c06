/*
 * Plain data rows with no logic. Aut01Entity carries a user's integer id, login id, the
 * UserLoginPwdSha256 text, a name and an integer LoginErrorTimes count. Aut01Join extends it with
 * role fields for rows that also carry roles.
 */
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    ///会員
    /// </summary>
    public class Aut01Entity : EntityBase
    {
        public int UserId
        {
            get;
            set;
        }

        public string UserLoginId
        {
            get;
            set;
        }

        public string UserLoginPwdSha256
        {
            get;
            set;
        }

        public string UserName
        {
            get;
            set;
        }

        public int LoginErrorTimes
        {
            get;
            set;
        }
        
    }


    public class Aut01Join : Aut01Entity
    {
        public string UserRoles
        {
            get;
            set;
        }
        /// <summary>
        /// Set separately from UserRoles; nothing here splits the string into this array or joins
        /// the array back.
        /// </summary>
        public string[] aryUserRoles
        {
            get;
            set;
        }


        public string UserRolesName
        {
            get;
            set;
        }
    }

}
