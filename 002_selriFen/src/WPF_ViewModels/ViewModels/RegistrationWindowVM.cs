using selriFen.Infrastructure;
using selriFen.WPF_Model.Services;

namespace selriFen.WPF_ViewModels.ViewModels
{
    /// <summary>
    /// The account creation page (RegistrationWindow); after a successful registration the login
    /// window opens again.
    /// </summary>
    public class RegistrationWindowVM : WindowViewModel
    {
        public string RegistrationURL
        {
            get { return ModelContainer.Resolve<LinksService>().LinkUrls.CreateAccountURL; }
        }

        protected override void OnOpen()
        {
            OnPropertyChanged("RegistrationURL");
        }

        public void OpenLoginWindow()
        {
            VMContainer.Resolve<LoginVM>().Open();
        }

        public void ShowError(string message)
        {
            MessageBoxHelper.ShowError(message);
        }
    }
}
