using System;
using System.IO;
using JalraNia.Configuration;
using JalraNia.RemoteCommunication.Exceptions.CryptoExceptions;
using Utils;

namespace MiddleLayerSubsystems.Crypt
{
    /// <summary>
    /// The key file that encrypts the logged user's files. Its path is in use for the session and,
    /// when remembered, kept for the next log-on in the profile's crypting store file
    /// (ILoggedUserContext.CryptingStoreKeyFilePath). The service hands this object to the client
    /// over remoting, so a change made in the client lands here.
    /// </summary>
    public class CryptingProperties : MarshalByRefObject
    {
        private readonly ILoggedUserContext _loggedUserContext;
        private string _keyPath;

        public CryptingProperties(ILoggedUserContext loggedUserContext, ProfileConfiguration profileConfiguration)
        {
            _loggedUserContext = loggedUserContext;
        }

        public bool IsKeySet
        {
            get { return _keyPath != null; }
        }

        /// <summary>
        /// The key file in use (null when no key is set).
        /// </summary>
        public string KeyPath
        {
            get { return _keyPath; }
        }

        public bool IsPathRemembered
        {
            get { return File.Exists(_loggedUserContext.CryptingStoreKeyFilePath); }
        }

        /// <summary>
        /// Takes the remembered key file again; a remembered file that is gone raises
        /// CryptoException and leaves no key set.
        /// </summary>
        public void Reload()
        {
            _keyPath = null;
            if (!IsPathRemembered)
            {
                return;
            }
            string keyPath = File.ReadAllText(_loggedUserContext.CryptingStoreKeyFilePath).Trim();
            if (!File.Exists(keyPath))
            {
                throw new CryptoException(Language.Resource.CRE_EncryptionKeyNotFound);
            }
            _keyPath = keyPath;
        }

        /// <summary>
        /// Writes a new key to the file and uses it.
        /// </summary>
        public void CreateNewKey(string keyPath, byte[] keyBytes, bool remember)
        {
            File.WriteAllBytes(keyPath, keyBytes);
            UseKey(keyPath, remember);
        }

        /// <summary>
        /// Uses an existing key file.
        /// </summary>
        public void ImportPublicKey(string keyPath, bool remember)
        {
            if (!File.Exists(keyPath))
            {
                throw new CryptoException(Language.Resource.CRE_EncryptionKeyNotFound);
            }
            UseKey(keyPath, remember);
        }

        /// <summary>
        /// Forgets the remembered path; the key stays in use until Reset.
        /// </summary>
        public void DeletePathToAESKeyFile()
        {
            File.Delete(_loggedUserContext.CryptingStoreKeyFilePath);
        }

        public void Reset()
        {
            _keyPath = null;
        }

        private void UseKey(string keyPath, bool remember)
        {
            _keyPath = keyPath;
            if (remember)
            {
                File.WriteAllText(_loggedUserContext.CryptingStoreKeyFilePath, keyPath);
            }
            else
            {
                DeletePathToAESKeyFile();
            }
        }
    }
}
