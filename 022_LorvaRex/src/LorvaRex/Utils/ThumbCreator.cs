/*
 * Turns an image file into two JPEG thumbnails, a small one within 60x60 and a big one within
 * 800x600, returned together as an ImageThumbnails. CreateThumbnails first checks the file's MIME
 * type against a fixed list, then loads the image once and passes it to both size helpers. Each
 * helper goes through GetThumbnail, which shrinks the image with ResizeImage only when it exceeds
 * the box, and then encodes the result with ImageToByteArray. A failure while loading or encoding
 * is logged and returns null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using RalvoRix;
using Utils;
using PixelFormat = System.Drawing.Imaging.PixelFormat;

namespace LorvaRex.Utils
{
    internal class ThumbCreator
    {
        /// <summary>
        /// Matched by exact, case-sensitive equality in IsSupportedMimeType, so only these four
        /// spellings pass.
        /// </summary>
        private static readonly List<string> SupportedMimeTypes = new List<string>() { "image/jpg", "image/png", "image/jpeg", "image/gif" };
        private readonly string _filePath;
        private readonly ILoggedUserContext _userContext;


        /// <summary>
        /// Walks the listed codecs and returns the first whose FormatID equals the format's Guid,
        /// or null if none matches.
        /// </summary>
        private static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            var codecs = ImageCodecInfo.GetImageDecoders();
            foreach (var codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                    return codec;
            }
            return null;
        }

        /// <summary>
        /// Always encodes as JPEG at quality 100 into a memory buffer, whatever the source format
        /// was.
        /// </summary>
        private static byte[] ImageToByteArray(Image img)
        {
            byte[] bytes = null;
            using (var ms = new MemoryStream())
            {
                var encoder = Encoder.Quality;
                var encoderParameters = new EncoderParameters(1);
                var encoderParameter = new EncoderParameter(encoder, 100L);
                encoderParameters.Param[0] = encoderParameter;
                var imageEncoder = GetEncoder(ImageFormat.Jpeg);
                img.Save(ms, imageEncoder, encoderParameters);
                bytes = ms.ToArray();
            }
            return bytes;
        }

        /// <summary>
        /// Scales by the smaller of the width and height ratios so the result fits the box and
        /// keeps its aspect ratio; for example, 1600x900 into 800x600 gives ratios 0.5 and 0.667,
        /// picks 0.5 and yields 800x450.
        /// </summary>
        private static Image ResizeImage(Image imgToResize, uint thumbWidth, uint thumbHeight)
        {
            var sourceWidth = imgToResize.Width;
            var sourceHeight = imgToResize.Height;
            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;
            nPercentW = (float)thumbWidth / sourceWidth;
            nPercentH = (float)thumbHeight / sourceHeight;

            if (nPercentH < nPercentW)
            {
                nPercent = nPercentH;
            }
            else
            {
                nPercent = nPercentW;
            }

            // The cast to int truncates, so fractional sizes round down.
            var destWidth = (int)(sourceWidth * nPercent);
            var destHeight = (int)(sourceHeight * nPercent);
            // The caller owns the returned bitmap; GetThumbnail disposes it after encoding.
            var resizedBitmap = new Bitmap(destWidth, destHeight);
            using (var g = Graphics.FromImage(resizedBitmap))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            }

            return resizedBitmap;
        }

        private bool IsSupportedMimeType(string mimeType)
        {   
            foreach(var mime in SupportedMimeTypes)
            {
                if (mimeType.Equals(mime))
                    return true;
            }
            return false;
        }

        public ThumbCreator(ILoggedUserContext userContext, string filePath)
        {
            if(filePath == null)
                throw new ArgumentNullException("filePath");
            _filePath = filePath;
            _userContext = userContext;
        }

        public ImageThumbnails CreateThumbnails()
        {
            var mimeType = _filePath.GetMimeType();
            // An unsupported type returns null before the file is opened.
            if (!IsSupportedMimeType(mimeType))
                return null;

            try
            {
                // Both thumbnails are encoded to byte arrays before the source image is disposed
                // at the end of this block.
                using (var sourceImage = Image.FromFile(_filePath))
                {
                    var thumb = new ImageThumbnails();
                    thumb.Small = GetSmallThumbnail(sourceImage);
                    thumb.Big = GetBigThumbnail(sourceImage);
                    return thumb;
                }
            }
            catch (Exception ex)
            {
                // Reports failure as null, the same result as an unsupported type.
                Logger.WriteException(_userContext, ex);
                return null;
            }
        }

        private byte[] GetThumbnail(Image sourceImage, uint thumbnailWidth, uint thumbnailHeight)
        {
            if (sourceImage == null)
                throw new ArgumentNullException("sourceImage");
            // Because the sizes are uint, these checks reject only zero.
            if (thumbnailWidth <= 0)
                throw new ArgumentOutOfRangeException("thumbnailWidth", "Thumbnail width must be greater than zero");
            if (thumbnailHeight <= 0)
                throw new ArgumentOutOfRangeException("thumbnailHeight", "Thumbnail height must be greater than zero");

            // An image already inside both bounds is re-encoded at its own size rather than
            // enlarged.
            if (sourceImage.Height <= thumbnailHeight && sourceImage.Width <= thumbnailWidth)
                return ImageToByteArray(sourceImage);

            using (var destImage = ResizeImage(sourceImage, thumbnailWidth, thumbnailHeight))
            {
                return ImageToByteArray(destImage);
            }
        }

        private byte[] GetSmallThumbnail(Image sourceImage)
        {
            // For example, a 100x50 source gives a width ratio of 0.6 and a 60x30 thumbnail.
            const uint thumbnailWidth = 60;
            const uint thumbnailHeight = 60;
            return GetThumbnail(sourceImage, thumbnailWidth, thumbnailHeight);
        }

        private byte[] GetBigThumbnail(Image sourceImage)
        {
            // A 4:3 source larger than this box fills it exactly, such as 1600x1200 scaled by 0.5.
            const uint thumbnailWidth = 800;
            const uint thumbnailHeight = 600;
            return GetThumbnail(sourceImage, thumbnailWidth, thumbnailHeight);
        }
    }
}
