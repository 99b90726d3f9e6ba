/*
 * Wraps a group name; ToString returns it, so controls that show the object without a template
 * display the name.
 */
using System;
using selriFen.WPF_ViewModels.Utils;

namespace selriFen.VIEW_MODEL.Items
{
    public class GroupVM
    {
        #region Constructors (1)

        public GroupVM(String name)
        {
            Name = name;
        }

        #endregion

        #region Properties (1)

        private string _name;
        public string Name 
        {
            get { return _name; }
            set { _name = value; }
        }

        #endregion

        #region Methods (1)

        /// <summary>
        /// Returns null when the group was built with a null name.
        /// </summary>
        public override string ToString()
        {
            return _name;
        }

        #endregion
    }
}
