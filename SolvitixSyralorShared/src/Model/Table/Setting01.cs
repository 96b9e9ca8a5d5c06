/*
 * Data row with no logic for one phrase: a PhraseType and PhraseKey with their PhraseValue, plus
 * an optional sort value and IsUse; Setting01Join adds no members.
 */
using JalbeBex.Base;

namespace Solvitix.Syralor.Shared.Model.Table
{
    /// <summary>
    ///設定詞彙
    /// </summary>
    public class Setting01Entity : EntityBase
    {
        public string PhraseType
        {
            get;
            set;
        }

        public string PhraseKey
        {
            get;
            set;
        }

        public string PhraseValue
        {
            get;
            set;
        }

        /// <summary>
        /// This and IsUse are nullable, so an unset value reads as null, not 0.
        /// </summary>
        public int? PhraseSort
        {
            get;
            set;
        }

        public int? IsUse
        {
            get;
            set;
        }

        
    }


    public class Setting01Join : Setting01Entity
    {
    }

}
