using System.Collections.Generic;

namespace Utils
{
    /// <summary>
    /// Validation errors of a view model by property name.
    /// </summary>
    public class ErrorCollection
    {
        private readonly Dictionary<string, string> _errors = new Dictionary<string, string>();

        /// <summary>
        /// The error of that property, or null when it has none.
        /// </summary>
        public string this[string name]
        {
            get
            {
                string error;
                return _errors.TryGetValue(name, out error) ? error : null;
            }
        }

        public int Count
        {
            get { return _errors.Count; }
        }

        public bool HasError
        {
            get { return _errors.Count != 0; }
        }

        /// <summary>
        /// Sets the error of that property, replacing an earlier one.
        /// </summary>
        public void AddError(string name, string error)
        {
            _errors[name] = error;
        }

        public void RemoveError(string name)
        {
            _errors.Remove(name);
        }

        public bool ContainsError(string name)
        {
            return _errors.ContainsKey(name);
        }

        public void Clear()
        {
            _errors.Clear();
        }
    }
}
