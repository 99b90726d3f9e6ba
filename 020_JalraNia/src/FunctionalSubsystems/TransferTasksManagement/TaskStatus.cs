using System;
using System.Windows.Forms;

using JalraNia.Configuration;
using JalraNia.FunctionalSubsystems.LocalDBManagement;
using JalraNia.FunctionalSubsystems.LocalDBManagement.DataElements;
using JalraNia.FunctionalSubsystems.WorkingCopies;
using RalvoRix.Paths;
using JalraNia.RemoteCommunication;
using JalraNia.HighLevelLogic;
using JalraNia.CrashRecovery;
using JalraNia.HighLevelLogic.GUI;

using JalraNia.RemoteCommunication.RSync;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	/// <summary>
	/// Describes basic states of synchronization task:
	/// waiting (before starting synchronization),
	/// sending (during synchronization).
	/// </summary>
	[Serializable] public enum TaskStatus {Waiting, ComputingSize, WaitingForStream, Sending}
}
