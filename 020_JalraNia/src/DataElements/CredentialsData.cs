using System;

namespace JalraNia.DataElements
{
    /// <summary>
    /// Stored credentials as the credentials store serialized them. A record not yet stored has no
    /// id.
    /// </summary>
    [Serializable]
    public class CredentialsData
    {
        public CredentialsData(byte[] credentials)
        {
            Credentials = credentials;
        }

        public CredentialsData(long id, byte[] credentials)
            : this(credentials)
        {
            Id = id;
        }

        public long Id { get; set; }

        public byte[] Credentials { get; set; }
    }
}
