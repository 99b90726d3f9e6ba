/*
 * Runs Show and Hide on the wait form's own thread through Control.Invoke, which blocks the caller
 * until the UI thread has run the call.
 */
namespace galraRix.Bootstrapper.Client
{
    internal class WaitFormProxy
    {
        private readonly WaitForm _waitForm;

        public WaitFormProxy(WaitForm waitForm)
        {
            _waitForm = waitForm;
        }

        private delegate void FormAction();

        internal void Show()
        {
            _waitForm.Invoke(new FormAction(_waitForm.Show));
        }

        internal void Hide()
        {
            _waitForm.Invoke(new FormAction(_waitForm.Hide));
        }

        /// <summary>
        /// Discards any exception from Hide, so cleanup code can call it freely.
        /// </summary>
        public void HideNoThrow()
        {
            try
            {
                Hide();
            }
            catch (System.Exception)
            { }
        }
    }
}
