/*
 * Holds two process-wide rate trackers, one for uploads and one for downloads. Each is a
 * RateLimitedTransferRate over a SlidingRateMeter(5), exposed only as ITransferRate.
 */
namespace LorvaRex.RSync.TransferRates
{
  public class GlobalTransferRates
  {
    internal static readonly ITransferRateTracker uploadNLogWrapper = new RateLimitedTransferRate(new SlidingRateMeter(5));
    internal static readonly ITransferRateTracker downloadNLogWrapper = new RateLimitedTransferRate(new SlidingRateMeter(5));

    public static ITransferRate Upload
    {
      get { return uploadNLogWrapper; }
    }

    public static ITransferRate Download
    {
      get { return downloadNLogWrapper; }
    }
  }
}
