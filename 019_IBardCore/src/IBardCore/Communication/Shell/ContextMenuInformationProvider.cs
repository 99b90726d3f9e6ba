/*
 * Runs a named-pipe server that the shell extension connects to, and answers its context-menu
 * requests. Start subscribes to client connections, and each connected client's messages reach
 * OnContextMenuMessageReceived. A headers message is stored on that pipe instance, and its Sid
 * then picks a LocalFilesIBardOperationsHandler through the supplied selector. A status request is
 * answered on the same pipe with a numeric group status. Other prefixes dispatch an operation to
 * the handler, with paths decoded by TranslatePathsFromExtToSth. Exceptions are logged and
 * forwarded to the handler for the client's Sid when one exists.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using System.IO;
using System.Text;
using IBardCore.Communication.Pipes;
using IBardCore.Communication.WebServices.Wrappers;
using IBardCore.FileSystem;
using JalraNia.HighLevelLogic.GUI;
using Utils;

namespace IBardCore.Communication.Shell
{
    /// <summary>
    /// The place where the shellExt connects to receive status and provide 
    /// context menu info.
    /// </summary>
    public class ContextMenuInformationProvider
    {
        /// <summary>
        /// Used only to decode incoming message text; replies are encoded with MSG_CODING instead.
        /// </summary>
        private readonly Encoding _stringsEncoding;
        /// <summary>
        /// MSG encoding.
        /// </summary>
        [NotNull]
        public static Encoding MSG_CODING = Encoding.GetEncoding(0);
        /// <summary>
        /// Created in the constructor but does not accept clients until Start is called.
        /// </summary>
        private readonly PipeServer _contextMenuPipeServer;
        /// <summary>
        /// Maps a Sid from the pipe headers to its handler; a null result means the request is
        /// outside the IBard domain.
        /// </summary>
        private readonly Func<String, LocalFilesIBardOperationsHandler> _handlerSelector;

        /// <summary>
        /// Building the provider does not open the pipe; callers must call Start afterwards.
        /// </summary>
        public ContextMenuInformationProvider([NotNull]Func<String, LocalFilesIBardOperationsHandler> handlerSelector, 
            Encoding stringsEncoding)
        {
            _contextMenuPipeServer = new PipeServer(CoreConstants.CONTEXT_MENU_PIPE_NAME, 3u);
            _handlerSelector = handlerSelector;
            _stringsEncoding = stringsEncoding;
        }

        private void OnContextMenuMessageReceived(Object sender, MessageReceivedEventArgs e)
        {
            try
            {
                String message = e.Message.GetText(_stringsEncoding);
                PipeInstance instance = (PipeInstance)sender;
                // The headers message must arrive first on each pipe instance. Until it does,
                // Headers is null and no handler is chosen, so status requests get
                // OutOfIBardDomain and commands are ignored.
                if (message.StartsWith(PipeInstance.ICR_HS))
                {
                    instance.Headers = PipeHeaders.Parse(message);
                    return;
                }

                LocalFilesIBardOperationsHandler handler = null;
                if (instance.Headers != null)
                    handler = _handlerSelector(instance.Headers.Sid);

                if (message.StartsWith(MsgCom.MENU_GET_STATUS_PREFIX))
                {
                    if (handler == null)
                    {
                        // A status request always gets a reply, even without a handler, so the
                        // shell extension is not left waiting.
                        instance.SendMessage(new PipeMessage(
                            LocalFilesGroupIBardStatus.OutOfIBardDomain.ToString(), MSG_CODING));
                        return;
                    }
                    // The first 8 characters are dropped as the prefix; the rest is the
                    // '*'-separated path list.
                    String path = message.Remove(0, 8);
                    String[] filepaths = TranslatePathsFromExtToSth(path);

                    // The reply is the status enum's integer value as text, for example a value of
                    // 2 is sent as "2".
                    instance.SendMessage(new PipeMessage(TransformStatus(handler, filepaths), MSG_CODING));
                    return;
                }

                // Apart from status requests, commands without a handler are dropped silently and
                // get no reply.
                if (handler == null)
                {
                    return;
                }

                if (message.StartsWith(MsgCom.ADD_TO_IBAROW_WITH_GUI_PREFIX))
                {
                    // For this command the character at index 6 is a one-digit status code, and
                    // the path list starts at index 7.
                    char digit = message[6];
                    String status = digit.ToString();

                    String sub = message.Remove(0, 7);
                    bool synchronize;
                    // Synchronized adds with synchronization, while Normal and Archived add
                    // without it. Any other status throws, and the catch below logs it and reports
                    // it through HandleError.
                    switch (IBardFileWrapper.StringToStatus(status))
                    {
                        case DatabaseFileStatus.Synchronized:
                            synchronize = true;
                            break;
                        case DatabaseFileStatus.Normal:
                        case DatabaseFileStatus.Archived:
                            synchronize = false;
                            break;
                        default:
                            throw new ArgumentException("Core_Com_DBLocalFilesInvalidStatus");
                    }

                    handler.AddToIBardWithGui(new GuiProviderContext(instance.Headers.Sid), TranslatePathsFromExtToSth(sub), synchronize);
                }
                else if (message.StartsWith(MsgCom.REMOVE_FROM_IBAROW_PREFIX))
                {
                    // Each Remove count is hard-coded and must match the length of its MsgCom
                    // prefix, or path text is cut or kept wrongly.
                    String sub = message.Remove(0, 9);
                    handler.RemoveFromIBard(new GuiProviderContext(instance.Headers.Sid), TranslatePathsFromExtToSth(sub));
                }
                else if (message.StartsWith(MsgCom.SYNCHRONISE_PREFIX))
                {
                    String sub = message.Remove(0, 8);
                    String[] paths = TranslatePathsFromExtToSth(sub);
                    handler.ChangeIBardStatus(new GuiProviderContext(instance.Headers.Sid), paths, DatabaseFileStatus.Synchronized);
                }
                else if (message.StartsWith(MsgCom.MAKE_IBAROW_PREFIX))
                {
                    String sub = message.Remove(0, 7);
                    String[] paths = TranslatePathsFromExtToSth(sub);
                    handler.ChangeIBardStatus(new GuiProviderContext(instance.Headers.Sid), paths, DatabaseFileStatus.Normal);
                }
                else if (message.StartsWith(MsgCom.SYNCHRONIZE_NOW_PREFIX))
                {
                    String sub = message.Remove(0, 9);
                    String[] paths = TranslatePathsFromExtToSth(sub);
                    handler.SynchronizeNowWithIBard(new GuiProviderContext(instance.Headers.Sid), paths);
                }
                else if (message.StartsWith(MsgCom.MOVE_PREFIX))
                {
                    String sub = message.Remove(0, 4);
                    String[] paths = TranslatePathsFromExtToSth(sub);
                    handler.MoveOnIBardWithGui(new GuiProviderContext(instance.Headers.Sid), paths);
                }
                else if (message.StartsWith(MsgCom.RENAME_PREFIX))
                {
                    String sub = message.Remove(0, 13);
                    String[] paths = TranslatePathsFromExtToSth(sub);
                    handler.RenameSafely(new GuiProviderContext(instance.Headers.Sid), paths);
                }
                else if (message.StartsWith(MsgCom.CANCEL_PREFIX))
                {
                    // This command ignores any paths and only opens the web frontend for the
                    // client's Sid.
                    handler.OpenWebFrontend(new GuiProviderContext(instance.Headers.Sid));
                }
            }
            catch (Exception exc)
            {
                // Errors are not rethrown, so one bad message does not end the client's message
                // handling.
                Logger.WriteException(exc);
                PipeInstance instance = sender as PipeInstance;
                if (instance != null && instance.Headers != null && instance.Headers.Sid != null)
                {
                    // The selector is called again because the handler chosen in the try block is
                    // out of scope here.
                    LocalFilesIBardOperationsHandler LocalFilesIBardOperationsHandler = _handlerSelector(instance.Headers.Sid);
                    if (LocalFilesIBardOperationsHandler != null)
                        LocalFilesIBardOperationsHandler.HandleError(new GuiProviderContext(instance.Headers.Sid), exc);
                }
            }
        }

        /// <summary>
        /// Translates paths returned from context menu manager to array of string representing the 
        /// file system paths.
        /// </summary>
        /// <param name="paths">Paths received from context menu manager.</param>
        /// <returns>Tokens</returns>
        private static String[] TranslatePathsFromExtToSth(String paths)
        {
            // Expected input is a parent folder followed by file names, all separated by '*',
            // optionally ending in '\0'. For example "C:\dir*a.txt*b.txt\0" becomes "C:\dir\a.txt"
            // and "C:\dir\b.txt".
            if (String.IsNullOrEmpty(paths))
                throw new ArgumentException(JalraNia.Strings.Messages.Core_Com_EmptyPathInputFromCM);

            String[] tokens = paths.Split(new[] { '*' });
            if (tokens.Length == 0)
                throw new ArgumentException(JalraNia.Strings.Messages.Core_Com_EmptyPathInputFromCM);

            // The result has one entry fewer than the tokens because token 0 is the parent; input
            // with only a parent gives an empty array.
            String[] resPaths = new String[tokens.Length - 1];

            // remove the terminating null character at the end
            String lastToken = tokens[tokens.Length - 1];
            // Only one trailing '\0' is stripped, and only from the last file name.
            if (lastToken[lastToken.Length - 1] == '\0')
                tokens[tokens.Length - 1] = lastToken.Substring(0, lastToken.Length - 1);

            // first token has no Path.DirectorySeparatorChar at the end
            String parent = tokens[0];
            for (int i = 1; i < tokens.Length; i++)
            {
                // The separator is added here because the parent token arrives without a trailing
                // one.
                resPaths[i-1] = parent + Path.DirectorySeparatorChar + tokens[i];
            }
            return resPaths;
        }

        /// <summary>
        /// Translates status of a bunch of files into its numeric string representation.
        /// </summary>
        /// <param name="paths">Array of paths to check.</param>
        /// <returns>Numeric status as a string.</returns>
        private String TransformStatus(LocalFilesIBardOperationsHandler handler, ICollection<String> paths)
        {
            // The enum returned by the handler is sent as its integer value.
            return ((int)handler.CheckFilesGroupIBardStatus(paths)).ToString();
        }

        private void OnClientConnected(Object sender, ClientConnectedEventArgs e)
        {
            // Every connected client gets its own subscription, and the sender in the message
            // handler is that client's PipeInstance.
            e.ConnectedClient.MessageReceived += OnContextMenuMessageReceived;
            e.ConnectedClient.ClientDisconnected += OnClientDisconnected;
        }

        /// <summary>
        /// Event handler. Stops listening to the disconnected client and reports an abnormal disconnection.
        /// </summary>
        private void OnClientDisconnected(Object sender, ClientDisconnectedEventArgs e)
        {
            // The handler is detached so a disconnected instance sends no more messages here. An
            // abnormal disconnection is then reported by throwing, with the original cause wrapped
            // inside.
            e.DisconnectedClient.MessageReceived -= OnContextMenuMessageReceived;
            if (e.HasDisconnectedWithException)
                throw new Exception(JalraNia.Strings.Messages.Core_Com_CMPipeProblem, e.DisconnectionCause);
        }

        /// <summary>
        /// Starts context menu communicator.
        /// </summary>
        public void Start()
        {
            // The subscription is made before the server starts, so a client that connects at once
            // is still handled.
            _contextMenuPipeServer.ClientConnected += OnClientConnected;
            _contextMenuPipeServer.Start();
        }

        /// <summary>
        /// Stops context menu communicator.
        /// </summary>
        public void Stop()
        {
            // The ClientConnected subscription stays in place, so Start would subscribe a second
            // time if called again.
            _contextMenuPipeServer.Stop();
        }
    }
}
