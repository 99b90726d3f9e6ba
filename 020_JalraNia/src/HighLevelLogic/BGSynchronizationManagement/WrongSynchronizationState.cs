/*
 * Synchronization exception that records both the state found and the state required. The message
 * and inner exception go to the SynchronizationException base, and the two states are exposed
 * read-only.
 */
using System;
namespace JalraNia.HighLevelLogic.BGSynchronizationManagement
{
	[Serializable]
	public class WrongSynchronizationState : SynchronizationException
	{
		private SynchronizationState _actualState;

		private SynchronizationState _expectedState;

		public SynchronizationState ActualState
		{
			get
			{
				return this._actualState;
			}
		}

		public SynchronizationState ExpectedState
		{
			get
			{
				return this._expectedState;
			}
		}

		public WrongSynchronizationState(SynchronizationState actualState, SynchronizationState expectedState, string message, Exception innerException) : base(message, innerException)
		{
			this._actualState = actualState;
			this._expectedState = expectedState;
		}
	}
}
