/*
 * View model for a dialog that collects a file name: executing the OK command raises the
 * OKCommandExecuted event to its subscribers and then calls Close.
 */
using System;
using System.Windows.Input;
using selriFen.WPF_ViewModels.Utils;
using Utils;

namespace selriFen.WPF_ViewModels.ViewModels
{
	[MultipleVM]
	public class RenameOrAddFileVM : WindowViewModel
	{
		public RenameOrAddFileVMOperation Operation { get; set; }
		protected override void OnOpen()
		{
		}

        private string _fileName;
        public string FileName
        {
            get { return _fileName; }
            // Raising change notification on each set lets bindings show values assigned from
            // code.
            set { _fileName = value; OnPropertyChanged("FileName"); }
        }

		/// <summary>
		/// Each read builds a new RelayCommand; handlers are raised before Close is called.
		/// </summary>
		public ICommand OkCommand {
		    get {
		        return new RelayCommand(a =>
		        {
		            OnOk();
		            Close();
		        });
		    }
		}

        /// <summary>
        /// Subscriptions are stored in the wrapper, not in a plain delegate field.
        /// </summary>
        public event EventHandler<EventArgs> OKCommandExecuted
        {
            add { _safeOkEvent.AddHandler(value); }
            remove { _safeOkEvent.RemoveHandler(value);}
        }

		private void OnOk() {
		    _safeOkEvent.Raise(this, EventArgs.Empty);
		}

	    private readonly ThreadSafeEventWrapper<EventArgs> _safeOkEvent = new ThreadSafeEventWrapper<EventArgs>();

	}
}
