/*
 * Maps working copies, snapshots, snapshot usages, deferred synchronizations and tracked USN
 * journals between SQLite rows and their data objects. Each write follows a two-step pattern: a
 * Prepare method sets the command text and declares typed, named parameters once, and the matching
 * Perform method fills those parameters from a data object and executes the command. A command
 * must go through the matching Prepare before its Perform, because Perform looks each parameter up
 * by the name Prepare declared. Read methods turn the current row of an open reader into a data
 * object by column name, and GUIDs are stored as byte arrays and rebuilt on read.
 */
using RalvoRix.Paths;
using System;
using System.Data.SQLite;
using System.Data;
using DatabaseCommonTools;
using JalraNia.DataElements;
using RalvoRix;
using DatabaseCommonTools.CommandBuilders;

namespace WelvoDor.DBHelpers
{
    /// <summary>
    /// Holds only static helpers and no state, so callers own every command and reader passed in
    /// and can reuse a prepared command for many rows.
    /// </summary>
    class WorkingCopyDBHelper
    {
        /// <summary>
        /// Each cast expects a non-null value of the stored type, so a DBNull in any of these
        /// columns makes the cast throw InvalidCastException.
        /// </summary>
        internal static WorkingCopyData ReadWorkingCopy(SQLiteDataReader dataReader)
        {
            long ID = (long)dataReader["ID"];
            // The Guid constructor needs exactly 16 bytes, which is what Guid.ToByteArray writes
            // in PerformInsertWorkingCopy, so GUID columns round-trip unchanged.
            Guid workingCopyGuid = new Guid((byte[])dataReader["CopyGuid"]);
            byte[] copyHashsum = (byte[])dataReader["CopyHashsum"];
            string originalPath = (string)dataReader["OriginalPath"];
            Guid underlyingSnapshot = new Guid((byte[])dataReader["UnderlyingSnapshot"]);
            DateTime creationTime = (DateTime)dataReader["CreationTime"];
            Guid transferGroup = new Guid((byte[])dataReader["TransferGroup"]);
            return new WorkingCopyData(ID, workingCopyGuid, copyHashsum, originalPath, underlyingSnapshot, creationTime, transferGroup);
        }

        internal static SnapshotData ReadSnapshotData(SQLiteDataReader dataReader)
        {
            long id = (long)dataReader["ID"];
            Guid snapshotGuid = new Guid((byte[])dataReader["SnapshotGuid"]);
            DateTime creationTime = (DateTime)dataReader["CreationTime"];
            return new SnapshotData(id, snapshotGuid, creationTime);
        }

        internal static SnapshotUsageData ReadSnapshotUsageData(SQLiteDataReader dataReader)
        {
            long id = (long)dataReader["ID"];
            long snapshotId = (long)dataReader["SnapshotId"];
            Guid transferGroupGuid = new Guid((byte[])dataReader["TransferGroupGuid"]);
            return new SnapshotUsageData(id, snapshotId, transferGroupGuid);
        }

        internal static USNJournalTrackingData ReadUSNJournalTrackingData(SQLiteDataReader dataReader)
        {
            long id = (long)dataReader["ID"];
            // The journal ID is read as a signed 64-bit integer and reinterpreted as unsigned
            // without a range check; for example, a stored -1 becomes 18446744073709551615.
            ulong journalID = (ulong)(long)dataReader["JournalID"];
            Int64 nextUSNRecord = (Int64)dataReader["NextUSNRecord"];
            // The stored string is the path's FullPath, as written by PerformInsertTrackedUSN, and
            // Wrap turns it back into a path object.
            IBardVisualRemotePath syncRoot = IBardVisualRemotePath.Wrap((string)dataReader["SynchronizationRoot"]);
            return new USNJournalTrackingData(id, syncRoot, journalID, nextUSNRecord); 
        }

        internal static void PrepareSelectDefferedByRemotePathCommand(SQLiteCommand cmd)
        {
            const string commandText = "SELECT * FROM `DeferredSynchronizations` WHERE `RemotePath` = @RemotePath";
            cmd.CommandText = commandText;
            cmd.Parameters.Add("@RemotePath", DbType.String);
        }

        /// <summary>
        /// Needs a command prepared by PrepareSelectDefferedByRemotePathCommand; the caller owns
        /// the returned reader and should feed its rows to ReadDeferredSynchronizationData.
        /// </summary>
        internal static SQLiteDataReader PerformSelectDefferedByRemotePathCommand(SQLiteCommand cmd, IBardVisualRemotePath pathToElement)
        {
            cmd.Parameters["@RemotePath"].Value = pathToElement.FullPath;
            return cmd.ExecuteReader();
        }

        internal static DeferredSynchronizationData ReadDeferredSynchronizationData(SQLiteDataReader dataReader)
        {
            long id = (long)dataReader["ID"];
            IBardVisualRemotePath remotePath = IBardVisualRemotePath.Wrap((string)dataReader["RemotePath"]);
            return new DeferredSynchronizationData(id, remotePath);
        }

        /// <summary>
        /// The select-all helpers differ only in the table name they pass on, and each table's rows
        /// are meant for its matching Read method.
        /// </summary>
        internal static void PrepareSelectAllWorkingCopies(SQLiteCommand command)
        {
            CommonDBHelpers.PrepareSelectAll(command, "WorkingCopies");
        }

        internal static void PrepareSelectAllSnapshots(SQLiteCommand command)
        {
            CommonDBHelpers.PrepareSelectAll(command, "Snapshots");
        }

        internal static void PrepareSelectAllSnapshotUsages(SQLiteCommand command)
        {
            CommonDBHelpers.PrepareSelectAll(command, "SnapshotUsages");
        }

        internal static void PrepareSelectAllUSNTrackingData(SQLiteCommand command)
        {
            CommonDBHelpers.PrepareSelectAll(command, "TrackedUSNJournals");
        }
        internal static void PrepareSelectAllDeferredSynchronizations(SQLiteCommand command)
        {
            CommonDBHelpers.PrepareSelectAll(command, "DeferredSynchronizations");
        }

        internal static void PrepareInsertWorkingCopy(SQLiteCommand command)
        {
            // ID is not listed, so the database assigns it; PerformInsertWorkingCopy sets these
            // parameters by name with an @ prefix, so a rename here must be mirrored there.
            new InsertCommandBuilder("WorkingCopies")
                .AddParameter("CopyGuid", DbType.Binary)
                .AddParameter("CopyHashsum", DbType.Binary)
                .AddParameter("OriginalPath", DbType.String)
                .AddParameter("UnderlyingSnapshot", DbType.Binary)
                .AddParameter("CreationTime", DbType.DateTime)
                .AddParameter("TransferGroup", DbType.Binary)
                .BuildCommand(command);
        }

        internal static long? PerformInsertWorkingCopy(SQLiteCommand command, WorkingCopyData workingCopy)
        {
            command.Parameters["@CopyGuid"].Value = workingCopy.WorkingCopyGuid.ToByteArray();
            command.Parameters["@CopyHashsum"].Value = workingCopy.CopyHashSum;
            command.Parameters["@OriginalPath"].Value = workingCopy.OriginalPath;
            command.Parameters["@UnderlyingSnapshot"].Value = workingCopy.UnderlyingSnapshot.ToByteArray();
            command.Parameters["@CreationTime"].Value = workingCopy.CreationTime;
            command.Parameters["@TransferGroup"].Value = workingCopy.TransferGroup.ToByteArray();
            // The first value the built statement yields is read as a nullable long, giving null
            // when the statement returns no value.
            return (long?)command.ExecuteScalar();
        }

        internal static void PrepareUpdateWorkingCopy(SQLiteCommand command)
        {
            // Only the hashsum can change after insert; the GUIDs, path and creation time of a
            // working copy stay as first written.
            const string commandText = "UPDATE `WorkingCopies` SET `CopyHashsum` = @CopyHashsum WHERE `ID` = @ID";
            command.CommandText = commandText;
            command.Parameters.Add("@ID", DbType.Int64);
            command.Parameters.Add("@CopyHashsum", DbType.Binary);
        }

        /// <summary>
        /// Returns the number of rows changed: 1 when a row has workingCopy.Id, and 0 when none
        /// does, without any error.
        /// </summary>
        internal static int PerformUpdateWorkingCopy(SQLiteCommand command, WorkingCopyData workingCopy)
        {
            command.Parameters["@ID"].Value = workingCopy.Id;
            command.Parameters["@CopyHashsum"].Value = workingCopy.CopyHashSum;
            return command.ExecuteNonQuery();
        }

        internal static void PrepareInsertSnapshot(SQLiteCommand command)
        {
            new InsertCommandBuilder("Snapshots")
                .AddParameter("SnapshotGuid", DbType.Binary)
                .AddParameter("CreationTime", DbType.DateTime)
                .BuildCommand(command);
        }

        internal static void PrepareInsertSnapshotUsage(SQLiteCommand command)
        {
            new InsertCommandBuilder("SnapshotUsages")
                .AddParameter("SnapshotId", DbType.Int64)
                .AddParameter("TransferGroupGuid", DbType.Binary)
                .BuildCommand(command);
        }

        /// <summary>
        /// Parameters are set by name, so the order of assignment here need not follow the order
        /// they were added in PrepareInsertSnapshotUsage.
        /// </summary>
        internal static long? PerformInsertSnapshotUsage(SQLiteCommand command, SnapshotUsageData snapshotUsage)
        {
            command.Parameters["@TransferGroupGuid"].Value = snapshotUsage.TransferGroupGuid.ToByteArray();
            command.Parameters["@SnapshotId"].Value = snapshotUsage.SnapshotId;
            return (long?)command.ExecuteScalar();
        }

        /// <summary>
        /// Needs a command from PrepareInsertSnapshot; the snapshot's own Id is ignored because the
        /// insert does not list an ID column.
        /// </summary>
        internal static long? PerformInsertSnapshot(SQLiteCommand command, SnapshotData snapshot)
        {
            command.Parameters["@SnapshotGuid"].Value = snapshot.SnapshotGuid.ToByteArray();
            command.Parameters["@CreationTime"].Value = snapshot.CreationTime;
            return (long?)command.ExecuteScalar();
        }

        /// <summary>
        /// The delete helpers differ only in the table name they pass on; each deletes by the row's
        /// ID.
        /// </summary>
        internal static void PrepareDeleteWorkingCopyById(SQLiteCommand command)
        {
            CommonDBHelpers.PrepareDeleteByID(command, "WorkingCopies");
        }

        internal static void PrepareDeleteSnapshotById(SQLiteCommand command)
        {
            CommonDBHelpers.PrepareDeleteByID(command, "Snapshots");
        }

        internal static void PrepareDeleteSnapshotUsageById(SQLiteCommand command)
        {
            CommonDBHelpers.PrepareDeleteByID(command, "SnapshotUsages");
        }

        internal static void PrepareDeleteDeferredSynchronizationDataById(SQLiteCommand command)
        {
            CommonDBHelpers.PrepareDeleteByID(command, "DeferredSynchronizations");
        }

        internal static void PrepareDeleteUSNTrackingData(SQLiteCommand command)
        {
            CommonDBHelpers.PrepareDeleteByID(command, "TrackedUSNJournals");
        }

        internal static void PrepareInsertDeferredSynchronization(SQLiteCommand command)
        {
            // Only RemotePath is stored, so a deferred synchronization row holds nothing beyond
            // its generated ID and the path.
            new InsertCommandBuilder("DeferredSynchronizations")
                .AddParameter("RemotePath", DbType.String)
                .BuildCommand(command);
        }

        internal static long? PerformInsertDeferredSynchronization(SQLiteCommand command, DeferredSynchronizationData deferredData)
        {
            // FullPath is what ReadDeferredSynchronizationData later wraps back into a path
            // object.
            command.Parameters["@RemotePath"].Value = deferredData.RemotePath.FullPath;
            return (long?)command.ExecuteScalar();
        }

        internal static void PrepareInsertTracedUSNJorunalData(SQLiteCommand command)
        {
            new InsertCommandBuilder("TrackedUSNJournals")
                .AddParameter("SynchronizationRoot", DbType.String)
                .AddParameter("JournalID", DbType.Int64)
                .AddParameter("NextUSNRecord", DbType.Int64)
                .BuildCommand(command);
        }

        internal static long? PerformInsertTrackedUSN(SQLiteCommand command, USNJournalTrackingData trackingData)
        {
            command.Parameters["@SynchronizationRoot"].Value = trackingData.SynchronizationRoot.FullPath;
            // JournalID is assigned to a parameter declared as Int64, matching the signed read in
            // ReadUSNJournalTrackingData.
            command.Parameters["@JournalID"].Value = trackingData.JournalID;
            command.Parameters["@NextUSNRecord"].Value = trackingData.NextUSNRecord;
            return (long?)command.ExecuteScalar();
        }

        internal static void PrepareUpdateUSNTrackingData(SQLiteCommand command)
        {
            // Uses the placeholder @JournalId, spelled differently from the insert's @JournalID,
            // and PerformUpdateUSNTrackingData must look it up with this exact spelling.
            const string commandText = "UPDATE `TrackedUSNJournals` SET `JournalID` = @JournalId, `NextUSNRecord` = @NextUSNRecord WHERE `ID` = @ID";
            command.CommandText = commandText;
            command.Parameters.Add("@ID", DbType.Int64);
            command.Parameters.Add("@JournalId", DbType.Int64);
            command.Parameters.Add("@NextUSNRecord", DbType.Int64);
        }

        /// <summary>
        /// Overwrites the journal ID and next USN record for the row with trackingData.Id and
        /// returns the number of rows changed, 0 when that ID is absent.
        /// </summary>
        internal static int PerformUpdateUSNTrackingData(SQLiteCommand command, USNJournalTrackingData trackingData)
        {
            command.Parameters["@ID"].Value = trackingData.Id;
            command.Parameters["@JournalId"].Value = trackingData.JournalID;
            command.Parameters["@NextUSNRecord"].Value = trackingData.NextUSNRecord;
            return command.ExecuteNonQuery();
        }
    }
}
