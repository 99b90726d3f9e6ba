using System;
using System.Windows;

namespace selriFen.WPF_View.Views.Workspace.Assemblers
{
    /// <summary>
    /// Resource dictionary in which are specified mappings between view-models and views in tabs
    /// </summary>
    public class TabVMToViewMappings : ResourceDictionary, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Whether the content has been loaded
        /// </summary>
        private bool _contentLoaded;

        /// <summary>
        /// Initializes a new instance of the <see cref="TabVMToViewMappings"/> class.
        /// </summary>
        public TabVMToViewMappings()
        {
            // Loads the XAML mappings when the dictionary is constructed; a repeated call returns
            // without loading again.
            InitializeComponent();
        }

        /// <summary>
        /// <see cref="TabVMToViewMappings"/> component
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/clientApp;component/wpf_view/views/workspace/assemblers/tabvmtoviewmappings.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        /// <summary>
        /// <see cref="TabVMToViewMappings"/> component
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            // Marks the content as loaded, so a later InitializeComponent call returns without
            // loading it again.
            _contentLoaded = true;
        }
    }
}
