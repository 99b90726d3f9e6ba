using System.IO;

namespace JalraNia.FunctionalSubsystems.Crypt
{
    /// <summary>
    /// Wraps the streams of uploaded and downloaded files, for example to encrypt them. The file
    /// decorator number is stored with a file to tell which decoration it has.
    /// </summary>
    public abstract class StreamDecoratorProvider
    {
        public abstract Stream DecorateUploadStream(Stream s);

        public abstract long EvaluateUploadStreamSize(Stream s);

        public abstract Stream DecorateDownloadStream(Stream s);

        public abstract byte GetFileDecoratorNumber();
    }
}
