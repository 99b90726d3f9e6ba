namespace IBardCore
{
    public static class CoreConstants
    {
        /// <summary>
        /// Name of the context-menu pipe, through the hidden-string helper (its first-commit id is
        /// lost): a token, the same for the server and the shell extension.
        /// </summary>
        public static readonly string CONTEXT_MENU_PIPE_NAME = StringLookup.GetString(627457118);
    }
}
