/*
 * Adapts the database-backup descriptors returned by the web service to the IRemoteDBBackupDetail
 * and IRemoteDBBackupFile interfaces as serializable, read-only objects. WrapDescriptors turns a
 * collection of backup descriptors into detail wrappers, and each detail's BackupFiles turns that
 * descriptor's files array into file wrappers. Every property reads straight through to the
 * wrapped descriptor, so nothing is copied at construction.
 */
using System;
using System.Collections.Generic;
using IBardCore.OnlineBackup;

using JalraNia.RemoteCommunication;

namespace IBardCore.Communication.WebServices.Wrappers.SQLServerDatabaseBackup
{
    [Serializable]
    sealed class DBBackupDetail : IRemoteDBBackupDetail {

        private DBBackupDescriptor _desc;

        public DBBackupDetail(DBBackupDescriptor desc)
        {
            _desc = desc;
        }

        /// <summary>
        /// Returns a new list with one wrapper per descriptor, in enumeration order; an empty
        /// collection gives an empty list, and a null one throws on the foreach.
        /// </summary>
        public static ICollection<IRemoteDBBackupDetail> WrapDescriptors(ICollection<DBBackupDescriptor> dd) {

            var retVal = new List<IRemoteDBBackupDetail>();

            foreach (var desc in dd) {

                retVal.Add(new DBBackupDetail(desc));

            }

            return retVal;

        }

        public string ComputerName
        {
            get { return _desc.cn; }
        }

        public string ComputerSid
        {
            get { return _desc.cs; }
        }

        public string Server
        {
            get { return _desc.sn; }
        }

        public string Database
        {
            get { return _desc.dn; }
        }

        /// <summary>
        /// A new list is built on each read, so adding to it does not change the descriptor. A backup
        /// without files (a null files array) gives an empty list.
        /// </summary>
        public ICollection<IRemoteDBBackupFile> BackupFiles
        {
            get
            {
                ICollection<IRemoteDBBackupFile> retVal = new List<IRemoteDBBackupFile>();

                foreach (var file in _desc.files ?? new DBBackupFileDescriptor[0])
                {
                    retVal.Add(new DBBackupFile(file));
                }

                return retVal;
            }
        }

        /// <summary>
        /// Joins the three names with backslashes, so "PC1", "SQL01" and "Sales" give
        /// PC1\SQL01\Sales; a null part is concatenated as an empty string.
        /// </summary>
        public override string ToString()
        {
            return ComputerName + "\\" + Server + "\\" + Database;
        }
    }

    [Serializable]
    sealed class DBBackupFile : IRemoteDBBackupFile
    {

        private DBBackupFileDescriptor _desc;

        public DBBackupFile(DBBackupFileDescriptor desc)
        {
            _desc = desc;
        }

        public string Name
        {
            get { return _desc.name; }
        }

        public string Type
        {
            get { return _desc.type; }
        }

        public DateTime CreationDate
        {
            get { return _desc.ac; }
        }

        public long Id
        {
            get { return _desc.id; }
        }

        /// <summary>
        /// CreationDate is formatted by DateTime.ToString using the current culture.
        /// </summary>
        public override string ToString()
        {
            return Name+": "+CreationDate;
        }
    }
}
