using System;
using System.Security.Cryptography;
using System.Windows.Input;
using Language;
using selriFen.WPF_Model.Services;
using selriFen.WPF_ViewModels.Utils;
using Unity;

namespace selriFen.WPF_ViewModels.ViewModels.Workspace.ModalWindows
{
    /// <summary>
    /// GenerateCypherKeyWindow: a new encryption key saved to KeyPath (SettingsService.SaveCryptoKey).
    /// </summary>
    public class GenerateCypherKeyVM : WindowViewModel
    {
        protected SettingsService _settingsService;

        [InjectionMethod]
        public void Inject(SettingsService settingsService)
        {
            _settingsService = settingsService;
        }

        public string KeyPath { get; set; }

        public bool RememberPath { get; set; }

        public ICommand OkCommand
        {
            get
            {
                return new RelayCommand(param =>
                {
                    if (String.IsNullOrEmpty(KeyPath))
                    {
                        MessageBoxHelper.ShowError(Resource.SelectFolder);
                        return;
                    }
                    try
                    {
                        Run();
                        Close();
                    }
                    catch (Exception ex)
                    {
                        MessageBoxHelper.ShowError(ex);
                    }
                });
            }
        }

        public ICommand CancelCommand
        {
            get { return new RelayCommand(param => Close()); }
        }

        protected virtual void Run()
        {
            var keyBytes = new byte[32];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(keyBytes);
            }
            _settingsService.SaveCryptoKey(KeyPath, keyBytes, RememberPath);
        }
    }

    /// <summary>
    /// LoadCypherKeyWindow: an existing key file loaded from KeyPath (SettingsService.LoadCryptoKey).
    /// </summary>
    public class LoadCypherKeyVM : GenerateCypherKeyVM
    {
        protected override void Run()
        {
            _settingsService.LoadCryptoKey(KeyPath, RememberPath);
        }
    }
}
