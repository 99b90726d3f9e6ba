/*
 * Keeps credentials in memory as two lists: decrypted Credentials objects and their encrypted
 * CredentialsData rows. Every change is mirrored into the synchronization database. Each
 * Credentials is serialized with BinaryFormatter through a TripleDES encryptor built from the iv
 * and key given to the constructor, and the constructor loads and decrypts the rows already
 * stored. Public operations run under lockThis, and each write also takes a database write lock
 * around its single database call. Entries are found by the Id of the raw row.
 */
using System;
using System.Collections.Generic;
using JalraNia.FunctionalSubsystems.CredentialsStore;
using JalraNia.DataElements;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using JalraNia.FunctionalSubsystems.LocalDBManagement;

namespace LorvaRex.SourceAccess.CredentialsStoring
{
    public class CredentialsStore: MarshalByRefObject, ICredentialsStore
    {
        byte[] iv;
        byte[] key;

        ISynchronizationDatabase database = null;

        /// <summary>
        /// The two lists are parallel: position i in one describes the same entry as position i in
        /// the other. Every add, replace and remove touches both together.
        /// </summary>
        List<Credentials> credentialsCollection = new List<Credentials>();
        List<CredentialsData> rawCredentialsCollection = new List<CredentialsData>();

        /// <summary>
        /// One provider is shared; each Serialize or read creates a fresh encryptor or decryptor
        /// from it.
        /// </summary>
        TripleDESCryptoServiceProvider tdes;

        object lockThis = new object();

        public CredentialsStore(byte[] iv, byte[] key, ISynchronizationDatabase database)
        {
            this.iv = iv;
            this.key = key;
            this.database = database;

            tdes = new TripleDESCryptoServiceProvider();
            
            tdes.IV = iv;
            tdes.Key = key;
            // ReadFromDB fills the shared lists, so it runs under the same lock as the public
            // methods.
            lock (lockThis)
            {
                ReadFromDB();
            }
        }

        CredentialsData Serialize(Credentials data)
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();

            BinaryFormatter bf = new BinaryFormatter();

            CryptoStream cs = new CryptoStream(ms, tdes.CreateEncryptor(), CryptoStreamMode.Write);
            bf.Serialize(cs, data);
            cs.Flush();
            // FlushFinalBlock writes the padded last block. Without it, ms.ToArray would miss the
            // tail and the stored bytes could not be decrypted.
            cs.FlushFinalBlock();
            CredentialsData ret = new CredentialsData(ms.ToArray());
            return ret;
        }

        /// <summary>
        /// Inserts or replaces by caller-chosen id. Serialization happens outside the lock, and the
        /// search uses the first row with that Id. If none exists, both lists are appended and the
        /// row is inserted; otherwise both list slots are replaced and the row is updated.
        /// </summary>
        public void SaveCredential(Credentials credentials, int idx)
        {
            CredentialsData rawData = Serialize(credentials);
            rawData.Id = idx;
            int index = -1;
            lock (lockThis)
            {
                for (int i = 0; i < rawCredentialsCollection.Count; ++i)
                {
                    if (rawCredentialsCollection[i].Id == idx)
                    {
                        index = i;
                        break;
                    }
                }
                if (index == -1)
                {
                    credentialsCollection.Add(credentials);
                    rawCredentialsCollection.Add(rawData);
                    using (IDatabaseLock dblock = database.GetDatabaseWriteLock(false))
                    {
                        database.InsertCredentials(rawData, dblock);
                    }
                }
                else
                {
                    credentialsCollection[index] = credentials;
                    rawCredentialsCollection[index] = rawData;
                    using (IDatabaseLock dblock = database.GetDatabaseWriteLock(false))
                    {
                        database.UpdateCredentials(rawData, dblock);
                    }
                }
            }
        }

        /// <summary>
        /// Inserts without searching for an existing entry, then returns rawData.Id as it stands
        /// after InsertCredentials, cast to int.
        /// </summary>
        public int SaveCredential(Credentials credentials)
        {
            int retId = 0;
            CredentialsData rawData = Serialize(credentials);
            lock (lockThis)
            {
                using (IDatabaseLock dblock = database.GetDatabaseWriteLock(false))
                {
                    database.InsertCredentials(rawData, dblock);
                }
                credentialsCollection.Add(credentials);
                rawCredentialsCollection.Add(rawData);
                retId = (int)rawData.Id;
            }
            return retId;
        }

        /// <summary>
        /// Returns a new list, so callers can enumerate it without holding the lock; the
        /// Credentials objects themselves are shared, not copied.
        /// </summary>
        public ICollection<Credentials> GetAllCredentials()
        {
            List<Credentials> tempList = null;
            lock (lockThis)
            {
                tempList = new List<Credentials>();
                tempList.AddRange(credentialsCollection);
            }
            return tempList;
        }

        /// <summary>
        /// Runs only under lockThis, called from the constructor. Each row is added to the
        /// credentials list before its raw row, so a row whose deserialization throws is added to
        /// neither list.
        /// </summary>
        void ReadFromDB()
        {
            foreach (CredentialsData data in database.GetAllCredentials())
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                ms.Write(data.Credentials, 0, data.Credentials.Length);
                ms.Flush();
                // The stream is rewound to 0 after writing, so the decrypting CryptoStream reads
                // the ciphertext from its start.
                ms.Position = 0;
                CryptoStream cs = new CryptoStream(ms, tdes.CreateDecryptor(), CryptoStreamMode.Read);
                BinaryFormatter bf = new BinaryFormatter();
                credentialsCollection.Add((Credentials)bf.Deserialize(cs));
                rawCredentialsCollection.Add(data);
            }
        }

        /// <summary>
        /// Returns the Credentials at the first position whose raw Id matches, or null when no row
        /// has that id.
        /// </summary>
        public Credentials TryFindCredentials(int idx)
        {
            lock (lockThis)
            {
                for (int i = 0; i < rawCredentialsCollection.Count; ++i)
                {
                    if (rawCredentialsCollection[i].Id == idx)
                    {
                        return credentialsCollection[i];
                    }
                }
            }
            return null;
        }


        public void DeleteCredentials(int idx)
        {
            lock (lockThis)
            {
                int indexToDelete = -1;
                // The loop does not stop at a match, so if two rows share an id, the last one is
                // removed.
                for (int i = 0; i < rawCredentialsCollection.Count; ++i)
                {
                    if (rawCredentialsCollection[i].Id == idx)
                    {
                        indexToDelete = i;
                    }
                }
                if (indexToDelete == -1)
                {
                    return;
                }
                // The database row is deleted before the lists change, so if the database call
                // throws, memory still holds the entry.
                using (IDatabaseLock dblock = database.GetDatabaseWriteLock(false))
                {
                    database.DeleteCredentialsById(rawCredentialsCollection[indexToDelete], dblock);
                }
                rawCredentialsCollection.RemoveAt(indexToDelete);
                credentialsCollection.RemoveAt(indexToDelete);
            }
        }
    }
}
