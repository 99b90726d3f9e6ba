/*
 * Add-file action that supplies only the init package; all other upload steps are handled by the
 * base class. A file gets an AddFilePackageV6 carrying its size, modification date, attributes,
 * content type, encryption byte and compression type. A folder gets an AddDirectoryPackageV4,
 * which has no size or content type.
 */
using System;
using System.IO;
using JalraNia.FunctionalSubsystems.Crypt;
using RSyncLib.DataPackages.InitTaskPackages;
using Utils;

namespace LorvaRex.RSync.RemoteActions.Upload
{
    /// <summary>
    /// Akcja dodania pliku na serwer
    /// </summary>
    internal class AddRegularFileRemoteAction : AddFileRemoteAction
    {
        public AddRegularFileRemoteAction(ILoggedUserContext context, long parentId, string fileName, DateTime localModificationDate, byte attributes, bool folder,
                                          string contentType, Stream localFileStream, EncryptionType encryptionType, StreamDecoratorProvider streamDecoratorProvider, bool compressPackages)
            : base(context, parentId, fileName, localModificationDate, attributes, folder, contentType, localFileStream, encryptionType, streamDecoratorProvider, compressPackages)
        {
        }

        #region Overriden methods

        protected override UploadRequestPackage GenerateInitPackage()
        {
            // The compression type written into the file package is fixed at GZip;
            // compressPackages is passed only to the base constructor.
            if (!Folder)
                return new AddFilePackageV6(ParentId, FileName, FileSize, _localModificationDate, _attributes, _contentType, 
                                            (byte)_encryptionType, CompressionType.GZip);
            else
                return new AddDirectoryPackageV4(ParentId, FileName, _localModificationDate, _attributes, (byte)_encryptionType);
        }

        #endregion
    }
}
