/*
 * On reported journal changes, inserts tracking data through the observer helper, pairing the
 * root's target remote path with the journal ID and next USN.
 */
namespace JalvoMex.PassiveObservers
{
    using JalraNia.DataElements;

	internal class RootAddedUSN : RootProcessedUSN
	{
		public RootAddedUSN(ObservedRoot observedRoot, USNObserverHelper helper)
			:base(observedRoot, helper)
		{}

		public override void OnJournalChangesProtected(long nextUSNNumber, ulong journalID)
		{

			var t = new USNJournalTrackingData(RootNode.TargetRemotePath, journalID, nextUSNNumber);
			ObserverHelper.InsertTrackingData(t);
		}
	}
}
