/*
 * Links an integer UserId to a single integer UserRole, so a user with several roles needs several
 * rows; Aut11Join adds no members.
 */
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    ///會員－角色
    /// </summary>
    public class Aut11Entity : EntityBase
    {
        public int UserId
        {
            get;
            set;
        }

        public int UserRole
        {
            get;
            set;
        }

        
    }


    public class Aut11Join : Aut11Entity
    {
    }

}
