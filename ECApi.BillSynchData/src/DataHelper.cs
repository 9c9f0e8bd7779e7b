/*
 * Looks up one key in an optional filter dictionary and gives an empty string when the dictionary
 * is null or lacks the key.
 */
using System.Collections.Generic;

namespace ECApi.BillSynchData
{
    public class DataHelper
    {
        /// <summary>
        /// GetWhereData
        /// </summary>
        public static string GetWhereData(Dictionary<string, string> dicWhere, string keyName)
        {
            if (dicWhere != null)
            {
                if (dicWhere.ContainsKey(keyName)) return dicWhere[keyName];
            }

            return "";
        }
    }
}
