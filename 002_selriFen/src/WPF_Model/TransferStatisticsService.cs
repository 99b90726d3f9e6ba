/*
 * Offers a StatisticsUpdate event whose handlers are added and removed through a
 * ThreadSafeEventWrapper; the private OnStatisticsUpdate raises it with empty arguments.
 */
using System;
using Utils;

namespace selriFen.WPF_Model
{
    public class TransferStatisticsService : IBardClient.WPF_Model.ServiceBase
    {
		#region events

		public event EventHandler<EventArgs> StatisticsUpdate
		{
			add { _safeStatisticsUpdateEvent.AddHandler(value); }
			remove { _safeStatisticsUpdateEvent.RemoveHandler(value); }
		}

		private void OnStatisticsUpdate()
		{
			_safeStatisticsUpdateEvent.Raise(this, EventArgs.Empty);
		}

		#endregion

		#region private fields

		private readonly ThreadSafeEventWrapper<EventArgs> _safeStatisticsUpdateEvent = new ThreadSafeEventWrapper<EventArgs>();

        #endregion
    }
}
