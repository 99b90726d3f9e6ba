namespace IBardCore.Communication.Pipes
{
    public partial class PipeHeaders
    {
        /// <summary>
        /// Name of the virtual-drive pipe and of the event that tells the shell extension the pipe is
        /// ready. They come through the hidden-string helper (the ids of the first commit are lost):
        /// tokens, the same for the server and for anything that opens them.
        /// </summary>
        public static readonly string CONSTANT__PipeName = StringLookup.GetString(627457116);

        public static readonly string ManifestNamedEvent = StringLookup.GetString(627457117);

        internal PipeHeaders(int version, string sid)
        {
            SetVersion(version);
            SetSid(sid);
        }
    }
}
