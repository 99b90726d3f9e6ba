/*
 * Disposable token that reports through IsValid whether it still holds.
 */
using System;

namespace JalraNia.FunctionalSubsystems.TransferTasksManagement
{
	public interface ITransferToken : IDisposable
	{
		bool IsValid { get; }
	}
}
