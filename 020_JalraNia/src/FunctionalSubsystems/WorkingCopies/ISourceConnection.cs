/*
 * Operations on local elements, each addressed by an IBardLocalPath: status, attribute, time and
 * listing queries, plus Delete, Move and CreateFolder. GetFileStream yields a WorkingCopyHandle
 * under a chosen VssUsageMode. Being IDisposable, one connection serves many calls and is disposed
 * by its creator.
 */
using System;
using RalvoRix.Paths;
using System.IO;
using JalraNia.FunctionalSubsystems.TransferTasksManagement;

namespace JalraNia.FunctionalSubsystems.WorkingCopies
{
    public interface ISourceConnection : IDisposable
    {
        String  GetMimeType(IBardLocalPath element);
        FileAttributes  GetAttributes(IBardLocalPath element);
        String GetName(IBardLocalPath element);
        LocalElementStatus  GetStatus(IBardLocalPath element);
        void Delete(IBardLocalPath element);
        void Move(IBardLocalPath oldElement, IBardLocalPath newElement);
        Boolean IsFile(IBardLocalPath element);
        Boolean IsDirectory(IBardLocalPath element);
        Boolean Exists(IBardLocalPath element);
        DateTime GetLastWriteTime(IBardLocalPath element);
        IFSInfo GetInfo(IBardLocalPath element);

        IFSInfo[] GetFiles(IBardLocalPath element);
        IFSDirectoryInfo[] GetDirectories(IBardLocalPath element);
        Boolean IsEmpty(IBardLocalPath isEmpty);

        void CreateFolder(IBardLocalPath localPath);
        
        /// <summary>
        /// VssUsageMode aliases share values, so Always and UseOnly pass Force, IfLocked and
        /// FallbackOnOriginalOnInvalidVss pass IfNeeded, and None passes DontUse.
        /// </summary>
        WorkingCopyHandle GetFileStream(IBardLocalPath filePath, VssUsageMode vssMode, Guid transferId, ITransferGroup transferGroup, ITransferToken token);
    }
}
