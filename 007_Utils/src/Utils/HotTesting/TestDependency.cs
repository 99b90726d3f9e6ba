namespace Utils.HotTesting
{
    public enum TestDependency // Potrebuje otestovat funkcionalitu pouze s prihlasenou session, nebo s neprihlasenou session
    {
        /// <summary>
        /// NotLogged is 0, so an unassigned dependency means NotLogged.
        /// </summary>
        NotLogged,
        Logged,
        ClientApi,
    }
}
