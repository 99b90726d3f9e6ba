namespace RSyncLib.DataPackages
{
    /// <summary>
    /// The checksums of one block of the basis file: its index, weak rolling hash and strong hash.
    /// </summary>
    public class HashData
    {
        private readonly int index;

        private readonly uint weakHash;

        private readonly byte[] strongHash;

        public HashData(int index, uint weakHash, byte[] strongHash)
        {
            this.index = index;
            this.weakHash = weakHash;
            this.strongHash = strongHash;
        }

        public int Index => index;

        public uint WeakHash => weakHash;

        public byte[] StrongHash => strongHash;
    }
}
