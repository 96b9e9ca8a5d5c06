/*
 * Data row with no logic for one menu entry: the MenuTitleId it sits under, its own MenuId, a
 * name, a URL string and an integer IsUse; Aut22Join adds no members.
 */
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    ///後台選單項目
    /// </summary>
    public class Aut22Entity : EntityBase
    {
        public int MenuTitleId
        {
            get;
            set;
        }

        public int MenuId
        {
            get;
            set;
        }

        public string MenuName
        {
            get;
            set;
        }

        public string MenuUrl
        {
            get;
            set;
        }

        /// <summary>
        /// A plain int, so an unset value reads as 0, unlike Setting01Entity.IsUse, which can be
        /// null.
        /// </summary>
        public int IsUse
        {
            get;
            set;
        }

        
    }


    public class Aut22Join : Aut22Entity
    {
    }

}
