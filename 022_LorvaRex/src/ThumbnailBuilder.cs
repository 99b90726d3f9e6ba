/// <summary>
/// Turns an image file into two JPEG thumbnails, one fitting a 60 by 60 box and one fitting 800 by
/// 600. BuildThumbnails checks the file's MIME type against a fixed list, loads the image once and
/// passes it to both builders. Each builder scales the image down only when it exceeds its box,
/// keeping the aspect ratio, then encodes at quality 100. Unsupported types yield null, and so does
/// any exception while loading, resizing or encoding, after it is logged.
/// </summary>
internal sealed class ThumbnailBuilder {
    private readonly string _filePath;
    private readonly Utils.ILoggedUserContext _userContext;
    public ThumbnailBuilder(Utils.ILoggedUserContext userContext, string filePath) {
        if (filePath == null) {
            throw new System.ArgumentNullException("filePath");
        }
        _filePath = filePath;
        _userContext = userContext;
    }
    private static readonly System.Collections.Generic.List<string> SupportedMimeTypes = new System.Collections.Generic.List<string>(){StringLookup.GetString(-1084489496), StringLookup.GetString(-1084489480), StringLookup.GetString(-1084487928), StringLookup.GetString(-1084487909)};
    /// <summary>
    /// Returns the first installed codec whose FormatID equals the format's GUID, or null when none
    /// matches.
    /// </summary>
    private static System.Drawing.Imaging.ImageCodecInfo FindCodec(System.Drawing.Imaging.ImageFormat format) {
        System.Drawing.Imaging.ImageCodecInfo[] codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders();
        foreach (System.Drawing.Imaging.ImageCodecInfo codec in codecs) {
            if (codec.FormatID == format.Guid) {
                return codec;
            }
        }
        return null;
    }
    private static byte[] EncodeJpeg(System.Drawing.Image image) {
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream()) {
            System.Drawing.Imaging.EncoderParameters parameters = new System.Drawing.Imaging.EncoderParameters(1);
            // The quality parameter takes a long; 100 is the top of the JPEG quality scale.
            System.Drawing.Imaging.EncoderParameter quality = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
            parameters.Param[0] = quality;
            System.Drawing.Imaging.ImageCodecInfo codec = FindCodec(System.Drawing.Imaging.ImageFormat.Jpeg);
            image.Save(stream, codec, parameters);
            // ToArray copies the bytes out before the using block disposes the stream.
            return stream.ToArray();
        }
    }
    private static System.Drawing.Image ResizeImage(System.Drawing.Image image, uint maxWidth, uint maxHeight) {
        int width = image.Width;
        int height = image.Height;
        float ratio = 0f;
        float widthRatio = 0f;
        float heightRatio = 0f;
        // The smaller ratio wins so both sides fit. Example: 1600 by 900 into 800 by 600 gives a
        // width ratio of 0.5 and a height ratio of about 0.667, so 0.5 is used and the result is
        // 800 by 450.
        widthRatio = (float)maxWidth / width;
        heightRatio = (float)maxHeight / height;
        if (heightRatio < widthRatio) {
            ratio = heightRatio;
        } else {
            ratio = widthRatio;
        }
        // Casting truncates; a side that truncates to 0 makes the Bitmap constructor throw, which
        // BuildThumbnails catches and logs.
        int newWidth = (int)(width * ratio);
        int newHeight = (int)(height * ratio);
        System.Drawing.Bitmap resized = new System.Drawing.Bitmap(newWidth, newHeight);
        using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(resized)) {
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            graphics.DrawImage(image, 0, 0, newWidth, newHeight);
        }
        // The caller owns the new bitmap and disposes it.
        return resized;
    }
    private bool IsSupportedMimeType(string mimeType) {
        foreach (string supported in SupportedMimeTypes) {
            // Ordinal, case-sensitive comparison against each listed type.
            if (mimeType.Equals(supported)) {
                return true;
            }
        }
        return false;
    }
    public ByteBuffers BuildThumbnails() {
        string mimeType = RalvoRix.Extensions.GetMimeType(_filePath);
        if (!IsSupportedMimeType(mimeType)) {
            return null;
        }
        try {
            // Both thumbnails come from this one decoded image, which is disposed after both are
            // built.
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(_filePath)) {
                ByteBuffers result = new ByteBuffers();
                result.FirstBuffer = BuildSmallThumbnail(image);
                result.SecondBuffer = BuildLargeThumbnail(image);
                return result;
            }
        } catch (System.Exception ex) {
            Utils.Logger.WriteException(_userContext, ex);
            return null;
        }
    }
    private byte[] BuildThumbnail(System.Drawing.Image image, uint maxWidth, uint maxHeight) {
        if (image == null) {
            throw new System.ArgumentNullException(StringLookup.GetString(-1084487893));
        }
        if (maxWidth == 0u) {
            throw new System.ArgumentOutOfRangeException(StringLookup.GetString(-1084487883), StringLookup.GetString(-1084487872));
        }
        if (maxHeight == 0u) {
            throw new System.ArgumentOutOfRangeException(StringLookup.GetString(-1084487824), StringLookup.GetString(-1084487778));
        }
        // Images already inside the box are re-encoded at their own size, never enlarged.
        if (image.Height <= maxHeight && image.Width <= maxWidth) {
            return EncodeJpeg(image);
        }
        using (System.Drawing.Image resized = ResizeImage(image, maxWidth, maxHeight)) {
            return EncodeJpeg(resized);
        }
    }
    private byte[] BuildSmallThumbnail(System.Drawing.Image image) {
        // Square 60-pixel box for the small thumbnail.
        return BuildThumbnail(image, 60u, 60u);
    }
    private byte[] BuildLargeThumbnail(System.Drawing.Image image) {
        // 800 by 600 box; a portrait image is bounded by the 600 height.
        return BuildThumbnail(image, 800u, 600u);
    }
}
