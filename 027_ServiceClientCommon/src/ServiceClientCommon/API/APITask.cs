/*
 * Serializable base for tasks that carry a deadline: CheckTask returns Ok until DateTime.Now
 * passes BestBeforeDate, then Postponed. Subclasses supply Name and Run against an
 * IServiceAdministrator, and the outcome travels back in TaskResult and Result.
 */
namespace ServiceClientCommon.API
{
	using System;

	[Serializable]
	public abstract class APITask
	{
		private DateTime _bestBeforeDate;
		private bool _taskResult;
		private bool _showMb;
		private object _tasResult;

		protected APITask(DateTime bestBeforeDate)
		{
			SetBestBeforeDate(bestBeforeDate);
		}

		public abstract string Name { get; }

		public DateTime BestBeforeDate
		{
			get { return _bestBeforeDate; }
		}

		private void SetBestBeforeDate(DateTime date)
		{
			_bestBeforeDate = date;
		}

		private bool CheckIfNotTooLate()
		{
			// Uses local time; a moment exactly equal to the deadline still counts as in time.
			return DateTime.Now.CompareTo(BestBeforeDate) <= 0;
		}

		public bool TaskResult
		{
			get { return _taskResult; }
			set { _taskResult = value; }
		}

		public bool RunWithoutGUI
		{
			get { return _showMb; }
			set { _showMb = value; }
		}

		public virtual JalraNia.HighLevelLogic.CheckTaskResult CheckTask(
			IServiceAdministrator serviceAdministrator)
		{
			return CheckIfNotTooLate() ? JalraNia.HighLevelLogic.CheckTaskResult.Ok : JalraNia.HighLevelLogic.CheckTaskResult.Postponed;
		}

		public abstract void Run(IServiceAdministrator serviceAdministrator);

		public object Result
		{
			get { return _tasResult; }
			set { _tasResult = value; }
		}
	}
}
