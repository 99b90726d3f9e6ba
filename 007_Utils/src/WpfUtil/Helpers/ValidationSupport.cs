using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using Utils;

namespace WpfUtil.Helpers
{
    /// <summary>
    /// Helper class for WPF ViewModels, allowing
    /// IErrorInfo, IDataErrorInfo, INotifyPropertyChanged
    /// abstraction.
    /// </summary>
    public class ValidationSupport : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the current first-time flag. A null result clears the error for that name. Any
        /// other result, even empty, is stored in ErrorCollection.
        /// </summary>
        public delegate string Rule(bool first);

        private ErrorCollection errors;
        private bool errorVisibility;
        private bool tryFirstTime = true;
        private bool throwOnInvalidPropertyName = true;
        /// <summary>
        /// Rules by group, then by name. rules2 holds the same rules by name alone for the indexer,
        /// so a name must be unique across all groups.
        /// </summary>
        private Dictionary<string, Dictionary<string, Rule>> rules;
        private Dictionary<string, Rule> rules2;

        /// <summary>
        /// Number of PerformRule calls since construction or the last Reset.
        /// </summary>
        private long counter = 0;

        private EventHandler validated;

        public ValidationSupport()
        {
            Init();
        }

        /// <summary>
        /// ErrorCollection object, that is available to client
        /// </summary>
        public ErrorCollection ErrorCollection
        {
            get
            {
                return errors;
            }
            set
            {
                errors = value;
            }
        }

        /// <summary>
        /// Error Visibility property, indicator whether view should be shown.
        /// </summary>
        public bool ErrorVisibility
        {
            get
            {
                return errorVisibility;
            }
            set
            {
                // Raises PropertyChanged even when the value has not changed.
                errorVisibility = value;
                OnPropertyChanged("ErrorVisibility");
            }
        }

        /// <summary>
        /// Adds validation group to be used with Validation()
        /// </summary>
        /// <param name="groupName"></param>
        public void AddValidationGroup(string groupName)
        {
            // Idempotent, so an existing group keeps its rules.
            if (!rules.ContainsKey(groupName))
            {
                rules.Add(groupName, new Dictionary<string, Rule>());
            }
        }

        /// <summary>
        /// Adds existing rule to default group.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="rule"></param>
        public void AddValidationRule(string name, Rule rule)
        {
            AddValidationRule(string.Empty, name, rule);
        }

        /// <summary>
        /// <![CDATA[Adds new in-place function to default group, e.g.: AddValidationRule("Name", () => Name == null || Name == string.Empty ? "Name is required!" : null);]]>
        /// </summary>
        /// <param name="name"></param>
        /// <param name="rule"></param>
        public void AddValidationRule(string name, Func<string> rule)
        {
            // The first-time flag is ignored by rules added as Func<string>.
            AddValidationRule(name, new Rule(first =>
            {
                return rule();
            }));
        }

        /// <summary>
        /// <![CDATA[Adds new in-place function to specified group, e.g.: AddValidationRule("Default", "Name", () => Name == null || Name == string.Empty ? "Name is required!" : null);]]>
        /// </summary>
        public void AddValidationRule(string groupName, string name, Func<string> rule)
        {
            AddValidationRule(groupName, name, new Rule(first =>
            {
                return rule();
            }));
        }

        /// <summary>
        /// Adds existing function to specified group.
        /// </summary>
        /// <param name="groupName"></param>
        /// <param name="name"></param>
        /// <param name="rule"></param>
        public void AddValidationRule(string groupName, string name, Rule rule)
        {
            // Order matters: the group is created first. A duplicate name throws ArgumentException
            // from Dictionary.Add. If the name exists only in rules2, the rule stays added to the
            // group anyway.
            AddValidationGroup(groupName);
            rules[groupName].Add(name, rule);
            rules2.Add(name, rule);
        }

        /// <summary>
        /// Restarts the first-time phase used by PerformRule.
        /// </summary>
        public void Reset()
        {
            tryFirstTime = true;
            counter = 0;
        }

        /// <summary>
        /// Validate function should be called in the latest stage of object initialization,
        /// eg. in window.Load() or view.Ready();
        /// </summary>
        /// <returns></returns>
        public bool Validate()
        {
            return Validate(string.Empty);
        }

        /// <summary>
        /// Validate function should be called in the latest stage of object initialization,
        /// eg. in window.Load() or view.Ready();
        /// </summary>
        /// <returns></returns>
        public bool Validate(string groupName)
        {
            bool result = true;

            // Clears errors from every group, not only this one. An unknown group name then throws
            // KeyNotFoundException, after the clear.
            ErrorCollection.Clear();
            var group = rules[groupName];

            foreach (KeyValuePair<string, Rule> kvp in group)
            {
                Rule rule = kvp.Value;
                string str = PerformRule(kvp.Key, rule);
                // PerformRule runs before the && is evaluated, so every rule runs and records its
                // error even after an earlier failure.
                result = result && string.IsNullOrEmpty(str);
            }

            OnValidated();

            return result;
        }

        protected void OnValidated()
        {
            if (validated != null)
            {
                validated(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Column-name validation indexer. A name with no rule returns null and leaves
        /// ErrorCollection untouched, but still raises Validated and both change notifications.
        /// </summary>
        public virtual string this[string columnName]
        {
            get
            {
                string result = null;
                Rule rule = null;
                rules2.TryGetValue(columnName, out rule);

                result = PerformRule(columnName, rule);

                OnValidated();

                OnPropertyChanged("Errors");
                OnPropertyChanged("ErrorCollection");

                return result;
            }
        }

        private void Init()
        {
            rules = new Dictionary<string, Dictionary<string, Rule>>();
            // Default group used by the overloads without a group name.
            rules.Add(string.Empty, new Dictionary<string, Rule>());

            rules2 = new Dictionary<string, Rule>();

            errors = new ErrorCollection();
        }

        public bool HasError
        {
            get
            {
                return !(ErrorCollection.Count == 0);
            }
        }

        private string PerformRule(string name, Rule rule)
        {
            counter++;
            // rules.Count is the number of groups, not rules. With only the default group, the
            // first 2 calls pass true and the third onward pass false until Reset.
            if (counter > rules.Count * 2)
            {
                tryFirstTime = false;
            }

            string str = null;
            if (rule != null)
            {
                str = rule(tryFirstTime);

                if (str != null)
                {
                    ErrorCollection.AddError(name, str);
                }
                else
                {
                    ErrorCollection.RemoveError(name);
                }
            }
            return str;
        }

        /// <summary>
        /// Same lock-free compare-and-swap add and remove as ThreadSafeEventWrapper, so concurrent
        /// subscriptions are not lost.
        /// </summary>
        public event EventHandler Validated
        {
            add
            {
                EventHandler prev_handler, new_handler, prev_handler_inner;

                prev_handler = validated;

                do
                {
                    prev_handler_inner = prev_handler;
                    new_handler = (EventHandler)Delegate.Combine(prev_handler_inner, value);
                    prev_handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref validated, new_handler, prev_handler_inner);
                } while (prev_handler != prev_handler_inner);
            }
            remove
            {
                EventHandler prev_handler, new_handler, prev_handler_inner;

                prev_handler = validated;

                do
                {
                    prev_handler_inner = prev_handler;
                    new_handler = (EventHandler)Delegate.Remove(prev_handler_inner, value);
                    prev_handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref validated, new_handler, prev_handler_inner);
                } while (prev_handler != prev_handler_inner);
            }
        }

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propName">The property that has a new value.</param>
        protected void OnPropertyChanged(string propName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propName));
        }

        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copied to a local so an unsubscribe between the null check and the call cannot leave
            // a null delegate.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Warns the developer if this object does not have
        /// a public property with the specified name,
        /// but only if in DEBUG mode.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real,
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                // Calls to VerifyPropertyName are compiled out unless DEBUG is defined. With
                // ThrowOnInvalidPropertyName false, an unknown name is ignored.
                string msg = "Invalid property name: " + propertyName;

                if (this.ThrowOnInvalidPropertyName)
                    throw new Exception(msg);
            }
        }

        /// <summary>
        /// Returns whether an exception is thrown
        /// when an invalid property name is passed to the VerifyPropertyName method.
        /// The default value is true.
        /// </summary>
        public bool ThrowOnInvalidPropertyName
        {
            get
            {
                return throwOnInvalidPropertyName;
            }
            set
            {
                throwOnInvalidPropertyName = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
