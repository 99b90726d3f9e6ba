namespace IBardCore.Communication.Shell
{
    /// <summary>
    /// Starts of the context-menu pipe's text commands; the paths follow as "parent*name*name". The
    /// texts of the first commit are lost: these keep the lengths ContextMenuInformationProvider cuts
    /// off (the add command is followed by one status digit), and none is the start of another
    /// tested after it.
    /// </summary>
    internal static class MsgCom
    {
        public const string MENU_GET_STATUS_PREFIX = "ICR_GST:";
        public const string ADD_TO_IBAROW_WITH_GUI_PREFIX = "ICR_A:";
        public const string REMOVE_FROM_IBAROW_PREFIX = "ICR_REMV:";
        public const string SYNCHRONISE_PREFIX = "ICR_SYN:";
        public const string MAKE_IBAROW_PREFIX = "ICR_MK:";
        public const string SYNCHRONIZE_NOW_PREFIX = "ICR_SNOW:";
        public const string MOVE_PREFIX = "MOV:";
        public const string RENAME_PREFIX = "ICR_RENAME_S:";
        public const string CANCEL_PREFIX = "ICR_WEB";
    }
}
