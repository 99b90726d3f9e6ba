/*
 * Declares a reference-typed cached value that callers can read, refresh or clear.
 */
namespace JalraNia.RemoteCommunication
{
   public interface ICachedItem<T>
      where T : class
   {
      T Value { get; }

      void ForceRefresh();

      void ClearCache();
   }
}
