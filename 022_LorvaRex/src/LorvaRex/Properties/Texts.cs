using System.Resources;

namespace LorvaRex.Properties
{
    /// <summary>
    /// The texts of LorvaRex (Texts.resx). The UI texts are lost: their lookups return null.
    /// </summary>
    internal static class Texts
    {
        internal static readonly ResourceManager ResourceManager = new ResourceManager("LorvaRex.Properties.Texts", typeof(Texts).Assembly);

        public static string BackupLogs
        {
            get { return ResourceManager.GetString("BackupLogs"); }
        }

        public static string ConnectionShutdownException
        {
            get { return ResourceManager.GetString("ConnectionShutdownException"); }
        }
    }
}

namespace LorvaRex.Layout.Resources
{
    /// <summary>
    /// Layout texts, read from Texts.resx.
    /// </summary>
    internal static class Resources
    {
        public static string LS_COLLECTION
        {
            get { return LorvaRex.Properties.Texts.ResourceManager.GetString("LS_COLLECTION"); }
        }

        public static string LR_TRANSFER_TASKS_MANAGER_STATISTICS_SERVANT_NAME
        {
            get { return LorvaRex.Properties.Texts.ResourceManager.GetString("LR_TRANSFER_TASKS_MANAGER_STATISTICS_SERVANT_NAME"); }
        }

        public static string LR_PARAMETER_TASK_MANAGER_STATISTICS
        {
            get { return LorvaRex.Properties.Texts.ResourceManager.GetString("LR_PARAMETER_TASK_MANAGER_STATISTICS"); }
        }
    }
}

namespace LorvaRex
{
    /// <summary>
    /// Exception texts by code, read from Texts.resx.
    /// </summary>
    internal static class Resources
    {
        internal static class ExceptionCodes
        {
            public static string Err_1084486931
            {
                get { return LorvaRex.Properties.Texts.ResourceManager.GetString("Err_1084486931"); }
            }

            public static string Err_1084483949
            {
                get { return LorvaRex.Properties.Texts.ResourceManager.GetString("Err_1084483949"); }
            }
        }
    }

    /// <summary>
    /// Technical log texts, read from Texts.resx.
    /// </summary>
    internal static class TechnicalElement
    {
        public static string Net_DisconnectPathToShare
        {
            get { return LorvaRex.Properties.Texts.ResourceManager.GetString("Net_DisconnectPathToShare"); }
        }
    }
}

namespace LorvaRex
{
    /// <summary>
    /// Messages of the transfer tasks manager, read from Texts.resx.
    /// </summary>
    internal static class StringResources
    {
        public static string TransferTasksManagerAlreadyStarted
        {
            get { return LorvaRex.Properties.Texts.ResourceManager.GetString("TransferTasksManagerAlreadyStarted"); }
        }

        public static string TransferTasksManagerAlreadyStopped
        {
            get { return LorvaRex.Properties.Texts.ResourceManager.GetString("TransferTasksManagerAlreadyStopped"); }
        }

        public static string RSyncConnectorNotAssigned
        {
            get { return LorvaRex.Properties.Texts.ResourceManager.GetString("RSyncConnectorNotAssigned"); }
        }

        public static string SessionNotEstablished
        {
            get { return LorvaRex.Properties.Texts.ResourceManager.GetString("SessionNotEstablished"); }
        }
    }

    internal static class StringResources_IBardCoreLocalActions
    {
        public static string InappropriateTransferTaskToken
        {
            get { return LorvaRex.Properties.Texts.ResourceManager.GetString("InappropriateTransferTaskToken"); }
        }
    }
}

/// <summary>
/// Messages of the remote actions, read from Texts.resx.
/// </summary>
internal static class TextResources
{
    public static string YouNeedToProceedRequestFirstMessage
    {
        get { return LorvaRex.Properties.Texts.ResourceManager.GetString("YouNeedToProceedRequestFirstMessage"); }
    }
}
