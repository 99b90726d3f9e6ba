using System;
using System.Runtime.InteropServices;
using System.Text;

namespace JalvoMex.PassiveObservers.UsnReader
{
    /// <summary>
    /// Provides a wrapper on top of the native USN record that translates the names of the properties
    /// and presents the filename in a read-friendly way.
    /// On top of that this component attempts to resolve the full path of the 
    /// file that the USN record is related to.
    /// </summary>
    internal class UsnRecord
    {
        public uint FileAttributes => _decoratedUsnRecord.FileAttributes;

        public UInt64 FileReferenceNumber => _decoratedUsnRecord.FileReferenceNumber;

        public UInt64 ParentFileReferenceNumber => _decoratedUsnRecord.ParentFileReferenceNumber;

        public uint SecurityId => _decoratedUsnRecord.SecurityId;

        public UInt32 SourceInfo => _decoratedUsnRecord.SourceInfo;

        public Int64 TimeStamp => _decoratedUsnRecord.TimeStamp;

        public Int64 Usn => _decoratedUsnRecord.Usn;

        public UInt16 MinorVersion => _decoratedUsnRecord.MinorVersion;

        public UInt16 MajorVersion => _decoratedUsnRecord.MajorVersion;

        public string FileName => _fileName;

        public UInt32 Reason => _decoratedUsnRecord.Reason;

        private delegate void PathObtainDelegate(ulong referenceNumber, ref StringBuilder stringBuilder);

        private String ObtainFullPath(UInt64 referenceNumber, PathObtainDelegate action)
        {
            StringBuilder fullName = new StringBuilder();
            action(referenceNumber, ref fullName);
            if (fullName == null)
                return null;

            fullName.Append(System.IO.Path.DirectorySeparatorChar);
            fullName.Append(_fileName);
            return fullName.ToString();
        }

        public String FullPath => ObtainFullPath(ParentFileReferenceNumber, _cache.GetFilePath);
        public String FullRootedPath => ObtainFullPath(ParentFileReferenceNumber, _cache.GetRootedFilePath);
        internal uint RecordSize => _decoratedUsnRecord.RecordLength;

        private USN_RECORD _decoratedUsnRecord;
        private readonly FilePathCache _cache;
        private readonly string _fileName;

        #region INTERNAL METHODS ;INTERNAL METHODS ;INTERNAL METHODS ;INTERNAL METHODS ;INTERNAL METHODS ;
        protected string ReadFileName(IntPtr rawRecordPtr, ushort offset, ushort length)
        {
            IntPtr fileNamePtr = new IntPtr(rawRecordPtr.ToInt64() + offset);
            return Marshal.PtrToStringUni(fileNamePtr, length / 2);
        }

        internal UsnRecord(IntPtr rawRecordPtr, FilePathCache cache)
        {
            var theNativeUsnRecord = (USN_RECORD)Marshal.PtrToStructure(rawRecordPtr, typeof (USN_RECORD));
            _decoratedUsnRecord = theNativeUsnRecord;
            _fileName = ReadFileName(rawRecordPtr, theNativeUsnRecord.FileNameOffset, theNativeUsnRecord.FileNameLength);
            _cache = cache;
        }

        #endregion  ;INTERNAL METHODS ;INTERNAL METHODS ;INTERNAL METHODS ;INTERNAL METHODS ;INTERNAL METHODS ;


    }
}
