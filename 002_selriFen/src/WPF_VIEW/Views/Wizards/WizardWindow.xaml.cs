using System.Windows;

namespace selriFen.WPF_View.Views.Wizards
{
    /// <summary>
    /// The window of the step-by-step wizards (files backup, network backup, files synchronization):
    /// the current step and the buttons that move between steps.
    /// </summary>
    public partial class WizardWindow : Window
    {
        public WizardWindow()
        {
            InitializeComponent();
        }
    }
}
