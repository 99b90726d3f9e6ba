namespace Utils.Threading
{
	/// <summary>
	/// A SimpleThreadPool with exactly one thread: queued work runs one item at a time, in order.
	/// </summary>
	public class SimpleOneThreadPool : SimpleThreadPool
	{
		public SimpleOneThreadPool(string name) : base(name, 1, 1) {}
	}
}
