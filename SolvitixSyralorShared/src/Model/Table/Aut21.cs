/*
 * Data row with no logic holding an integer MenuTitleId, a name and an icon string. Aut22Entity
 * carries a MenuTitleId of the same name and type, and Aut21Join adds no members.
 */
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    ///後台選單標題
    /// </summary>
    public class Aut21Entity : EntityBase
    {
        public int MenuTitleId
        {
            get;
            set;
        }

        public string MenuTitleName
        {
            get;
            set;
        }

        public string MenuTitleIcon
        {
            get;
            set;
        }

        
    }


    public class Aut21Join : Aut21Entity
    {
    }

}
