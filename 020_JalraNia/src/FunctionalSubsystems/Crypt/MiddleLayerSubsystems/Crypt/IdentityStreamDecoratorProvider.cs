/*
 * Stream decorator provider that returns upload and download streams unchanged.
 */
namespace JalraNia.FunctionalSubsystems.Crypt.MiddleLayerSubsystems.Crypt
{
    public class IdentityStreamDecoratorProvider : StreamDecoratorProvider
    {
        public override System.IO.Stream DecorateUploadStream(System.IO.Stream s)
        {
            return s;
        }
        
        public override long EvaluateUploadStreamSize(System.IO.Stream s)
        {
            // No bytes are added, so the upload size is the source length. The stream must be
            // seekable, or Length throws.
            return s.Length;
        }
        
        public override System.IO.Stream DecorateDownloadStream(System.IO.Stream s)
        {
            return s;
        }

        public override byte GetFileDecoratorNumber()
        {
            return 0;
        }
    }
}
