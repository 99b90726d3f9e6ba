namespace IBardCore.OnlineBackup
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class LogOutCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;

        internal LogOutCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public LogOutResponse Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((LogOutResponse)(this.results[0]));
            }
        }
    }
}
