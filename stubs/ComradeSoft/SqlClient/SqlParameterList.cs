// Stand-in for the maker's SQL library (ComradeSoft.SqlClient.SqlParameterList): named values
// for the @params of a statement; names are given without "@".
using System.Collections;
using System.Collections.Generic;

namespace ComradeSoft.SqlClient
{
    public class SqlParameterList : IEnumerable<KeyValuePair<string, object>>
    {
        readonly List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();

        public void Add(string name, object value)
        {
            items.Add(new KeyValuePair<string, object>(name.TrimStart('@'), value));
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
