/*
 * Direction of a transfer: upload to the remote side or download from it.
 */
namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	public enum TransferDirection { Upload, Download }
}
