using System;
using System.Collections.Generic;
using System.Text;

namespace Utils
{
    /// <summary>
    /// A page of the web site and the query parameters to open it with, in the order added.
    /// ToString gives "page?name=value&amp;..." (values escaped), or only the query when no page
    /// is named.
    /// </summary>
    [Serializable]
    public class UrlParameters
    {
        private readonly string _page;
        private readonly List<KeyValuePair<string, string>> _parameters = new List<KeyValuePair<string, string>>();

        public UrlParameters()
        {
        }

        public UrlParameters(string page)
        {
            _page = page;
        }

        public void AddParameter(string name, string value)
        {
            _parameters.Add(new KeyValuePair<string, string>(name, value));
        }

        public override string ToString()
        {
            StringBuilder query = new StringBuilder();
            foreach (KeyValuePair<string, string> parameter in _parameters)
            {
                if (query.Length > 0)
                    query.Append('&');
                query.Append(Uri.EscapeDataString(parameter.Key)).Append('=').Append(Uri.EscapeDataString(parameter.Value ?? string.Empty));
            }
            if (string.IsNullOrEmpty(_page))
                return query.ToString();
            return query.Length == 0 ? _page : _page + "?" + query;
        }
    }
}
