using System.Security.Cryptography;
using System.Text;

namespace Utils
{
    /// <summary>
    /// Hashes a text (its UTF-8 bytes) and gives the hash as lowercase hex, as the transfer code
    /// writes its MD5 sums.
    /// </summary>
    public abstract class HashToTextConverter
    {
        protected abstract HashAlgorithm CreateHashAlgorithm();

        public string ComputeMessageHash(string message)
        {
            byte[] hash;
            using (HashAlgorithm algorithm = CreateHashAlgorithm())
            {
                hash = algorithm.ComputeHash(Encoding.UTF8.GetBytes(message));
            }
            StringBuilder text = new StringBuilder(hash.Length * 2);
            foreach (byte b in hash)
            {
                text.Append(b.ToString("x2"));
            }
            return text.ToString();
        }
    }

    public class MD5HashToTextConverter : HashToTextConverter
    {
        protected override HashAlgorithm CreateHashAlgorithm()
        {
            return MD5.Create();
        }
    }

    public class Sha1HashToTextConverter : HashToTextConverter
    {
        protected override HashAlgorithm CreateHashAlgorithm()
        {
            return SHA1.Create();
        }
    }
}
