/*
 * Event arguments carrying one item of any type, set only at construction.
 */
using System;

namespace selriFen.WPF_Model.TreeModel
{
	public class ChangeRequestEventArgs<T> : EventArgs
	{
		public T Item { get; private set; }

		public ChangeRequestEventArgs(T item)
		{
			Item = item;
		}
	}
}
