using System.Windows.Input;
using JalraNia.HighLevelLogic.GUI;
using selriFen.WPF_ViewModels.Utils;
using selriFen.WPF_ViewModels.ViewModels;

namespace selriFen.VIEW_MODEL.DialogBoxes
{
    /// <summary>
    /// Base of the dialogs the service asks for: the answer chosen by a command closes the dialog.
    /// </summary>
    public abstract class ModalQueryVM<TResult> : WindowViewModel
    {
        public TResult Result { get; set; }

        protected ICommand Answer(TResult result)
        {
            return new RelayCommand(param =>
            {
                Result = result;
                DialogResult = true;
                Close();
            });
        }
    }

    /// <summary>
    /// Asks whether a file that exists already is overwritten.
    /// </summary>
    public class FilesOverwriteQueryVM : ModalQueryVM<FilesSequenceUserQueryResult>
    {
        public string FileName { get; set; }

        protected override void OnOpen()
        {
            Result = FilesSequenceUserQueryResult.Cancel;
            OnPropertyChanged("FileName");
        }

        public ICommand YesCommand { get { return Answer(FilesSequenceUserQueryResult.YesToCurrent); } }
        public ICommand YesToAllCommand { get { return Answer(FilesSequenceUserQueryResult.YesToAll); } }
        public ICommand NoCommand { get { return Answer(FilesSequenceUserQueryResult.NoToCurrent); } }
        public ICommand NoToAllCommand { get { return Answer(FilesSequenceUserQueryResult.NoToAll); } }
        public ICommand CancelCommand { get { return Answer(FilesSequenceUserQueryResult.Cancel); } }
    }

    /// <summary>
    /// Tells that a file does not fit in the account's quota: ignore it, retry or cancel.
    /// </summary>
    public class FileExceedsQuotaDialogVM : ModalQueryVM<IgnoreRetryCancelResult>
    {
        public string FileName { get; set; }

        protected override void OnOpen()
        {
            Result = IgnoreRetryCancelResult.Cancel;
            OnPropertyChanged("FileName");
        }

        public ICommand IgnoreCommand { get { return Answer(IgnoreRetryCancelResult.Ignore); } }
        public ICommand RetryCommand { get { return Answer(IgnoreRetryCancelResult.Retry); } }
        public ICommand CancelCommand { get { return Answer(IgnoreRetryCancelResult.Cancel); } }
    }

    /// <summary>
    /// Asks whether another program may use the client's API.
    /// </summary>
    public class AnotherProcessUseAPIVM : ModalQueryVM<ApplicationTrustLevel>
    {
        public string ApplicationName { get; set; }

        protected override void OnOpen()
        {
            Result = ApplicationTrustLevel.Undecided;
            OnPropertyChanged("ApplicationName");
        }

        public ICommand DenyCommand { get { return Answer(ApplicationTrustLevel.Deny); } }
        public ICommand OnlyNowCommand { get { return Answer(ApplicationTrustLevel.OnlyNow); } }
        public ICommand PermanentCommand { get { return Answer(ApplicationTrustLevel.Permanent); } }
    }

}
