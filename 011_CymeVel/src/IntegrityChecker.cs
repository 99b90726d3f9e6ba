using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

/// <summary>
/// Derives a 64-bit key from this assembly's name, public key token and type metadata tokens. It
/// caches the key in encrypted form.
/// </summary>
static class IntegrityChecker
{
    private static XteaCipher cipher = new XteaCipher();

    /// <summary>
    /// NoInlining keeps each checked method in its own stack frame, which the fixed frame index in
    /// IsItFromValidWay relies on.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    internal static long ComputeKey()
    {
        // Callers from another assembly, or a failed stack check, get 0 instead of the key.
        if (Assembly.GetCallingAssembly() != typeof(IntegrityChecker).Assembly || !IsCorrect())
            return 0;
        // The lock serializes the check and the first computation, so the cached value is written
        // by only one thread.
        lock (cipher)
        {
            long key = cipher.Decrypt();
            // A decrypted value of 0 means the key has not been computed yet.
            if (key == 0)
            {
                var valueForDecrypting = new List<byte>();
                var currentAssembly = Assembly.GetExecutingAssembly();
                AssemblyName currentAssemblyName;
                try
                {
                    currentAssemblyName = currentAssembly.GetName();
                }
                catch
                {
                    currentAssemblyName = new AssemblyName(currentAssembly.FullName);
                }

                var publicKeyTokenBytes = currentAssemblyName.GetPublicKeyToken();
                // An empty token counts the same as no token, so unsigned assemblies contribute
                // only their name.
                if (publicKeyTokenBytes != null && publicKeyTokenBytes.Length == 0) publicKeyTokenBytes = null;
                if (publicKeyTokenBytes != null) valueForDecrypting.AddRange(publicKeyTokenBytes);
                valueForDecrypting.AddRange(Encoding.Unicode.GetBytes(currentAssemblyName.Name));


                int tokenIDInt = GetID(typeof(IntegrityChecker));
                int tokenMethodInt = MetadataHashes.ComputeMetadataHash();

                // The byte order of these interleaved tokens is part of the key; reordering any
                // line changes the result.
                valueForDecrypting.Add((byte)(tokenIDInt >> 24));
                valueForDecrypting.Add((byte)(tokenMethodInt >> 16));
                valueForDecrypting.Add((byte)(tokenIDInt >> 8));
                valueForDecrypting.Add((byte)tokenMethodInt);

                valueForDecrypting.Add((byte)(tokenIDInt >> 16));
                valueForDecrypting.Add((byte)(tokenMethodInt >> 8));
                valueForDecrypting.Add((byte)tokenIDInt);
                valueForDecrypting.Add((byte)(tokenMethodInt >> 24));

                int VDLength=valueForDecrypting.Count;
                ulong hashCreator = 0;
                for (int i = 0; i != VDLength; ++i)
                {
                    hashCreator += valueForDecrypting[i];
                    hashCreator += (hashCreator << 20);
                    hashCreator ^= (hashCreator >> 12);
                    // Each input byte is cleared once it has been folded into the hash.
                    valueForDecrypting[i] = 0;
                }
                hashCreator += (hashCreator << 6);
                hashCreator ^= (hashCreator >> 22);
                hashCreator += (hashCreator << 30);

                // Unsigned arithmetic wraps freely here, and the cast back keeps all 64 bits.
                key = (long)hashCreator;
                key ^= -588560834245682220L;
                cipher.Encrypt(key);
            }
            return key;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static bool IsCorrect()
    {
        if (!IsItFromValidWay())
            return false;
        return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static bool IsItFromValidWay()
    {
        var stackTrace = new System.Diagnostics.StackTrace();
        // Frame 3 is counted from this method, so the depth of the call chain leading here must
        // not change.
        var sFrame = stackTrace.GetFrame(3);
        var method = sFrame == null ? null : sFrame.GetMethod();
        var declaringType = method == null ? null : method.DeclaringType;

        // A declaring type of RuntimeMethodHandle marks a reflective invocation, which is
        // rejected.
        if (declaringType == typeof(RuntimeMethodHandle)) return false;

        if (declaringType == null) return false;

        if (declaringType.Assembly != typeof(IntegrityChecker).Assembly) return false;

        return true;
    }

    static int GetID(Type type)
    {
        return type.MetadataToken;
    }

    private sealed class SeedHashes
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ComputeSeed()
        {
            return MixOps.CombineXor(GetID(typeof(ConstantHashes)),
                GetID(typeof(TypeHashCombiner)) ^ MixOps.MixAdd(GetID(typeof(SeedHashes)),
                    MixOps.FoldXor(GetID(typeof(ChecksumAggregator)), TypeHashCombiner.ComputeTypeHash())));
        }
    }

    /// <summary>
    /// Keeps the cached key only in encrypted form, using 32 rounds of XTEA with a fixed 128-bit
    /// key.
    /// </summary>
    private sealed class XteaCipher
    {
        private int encryptedLow;
        private int encryptedHigh;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal long Decrypt()
        {
            if (Assembly.GetCallingAssembly() != typeof(XteaCipher).Assembly)
                return 2918384L;
            if (!IsCorrect())
                return 2918384L;

            int[] key = new int[4];
            key[3] = 0x44444444;
            key[1] = 0x22222222;
            key[2] = 0x33333333;
            key[0] = 0x11111111;

            int v0 = encryptedLow;
            int v1 = encryptedHigh;
            int delta = -1640531527;
            // The start sum equals delta times 32 modulo 2^32, so decryption runs the rounds of
            // Encrypt in reverse.
            int sum = -957401312;
            for (int round = 0; round != 32; round++)
            {
                v1 -= ((v0 << 4 ^ v0 >> 5) + v0) ^ (sum + key[sum >> 11 & 3]);
                sum -= delta;
                v0 -= ((v1 << 4 ^ v1 >> 5) + v1) ^ (sum + key[sum & 3]);
            }
            // The round key is cleared after use, in both directions.
            for (int i = 0; i != 4; i++)
            {
                key[i] = 0;
            }
            ulong result = (ulong)v1 << 32;
            result |= (uint)v0;
            return (long)result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Encrypt(long value)
        {
            if (Assembly.GetCallingAssembly() != typeof(XteaCipher).Assembly)
                return;
            if (!IsCorrect())
                return;

            int[] key = new int[4];
            key[1] = 0x22222222;
            key[0] = 0x11111111;
            key[2] = 0x33333333;
            key[3] = 0x44444444;

            int delta = -1640531527;
            int v0 = (int)value;
            int v1 = (int)(value >> 32);
            int sum = 0;
            for (int round = 0; round != 32; round++)
            {
                v0 += ((v1 << 4 ^ v1 >> 5) + v1) ^ (sum + key[sum & 3]);
                sum += delta;
                v1 += ((v0 << 4 ^ v0 >> 5) + v0) ^ (sum + key[sum >> 11 & 3]);
            }
            for (int i = 0; i != 4; i++)
            {
                key[i] = 0;
            }
            encryptedLow = v0;
            encryptedHigh = v1;
        }
    }

    private sealed class ChecksumAggregator
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ComputeChecksum()
        {
            return MixOps.CombineXor(GetID(typeof(ChecksumAggregator)),
                MixOps.FoldXor(MixOps.MixAdd(GetID(typeof(ChecksumFinalizer)), GetID(typeof(MetadataHashes))),
                    MixOps.FoldXor(GetID(typeof(ConstantHashes)) ^ -1829783301, ChecksumFinalizer.ComputeFinalHash())));
        }
    }

    private sealed class TypeHashCombiner
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ComputeTypeHash()
        {
            return MixOps.FoldXor(GetID(typeof(TypeHashCombiner)),
                MixOps.CombineXor(GetID(typeof(MetadataHashes)),
                    MixOps.MixAdd(GetID(typeof(SeedHashes)),
                        MixOps.FoldXor(GetID(typeof(ConstantHashes)),
                            MixOps.CombineXor(GetID(typeof(ChecksumFinalizer)), GetID(typeof(ChecksumAggregator)))))));
        }
    }

    private sealed class ConstantHashes
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ComputeConstantHash()
        {
            return MixOps.FoldXor(
                MixOps.CombineXor(SeedHashes.ComputeSeed() ^ 527758446, GetID(typeof(TypeHashCombiner))),
                MixOps.MixAdd(GetID(typeof(MetadataHashes)) ^ GetID(typeof(ChecksumAggregator)), -314479009));
        }
    }

    private sealed class MetadataHashes
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ComputeMetadataHash()
        {
            return MixOps.FoldXor(
                MixOps.MixAdd(GetID(typeof(SeedHashes)), MixOps.FoldXor(GetID(typeof(MetadataHashes)), GetID(typeof(ChecksumFinalizer)))),
                ChecksumAggregator.ComputeChecksum());
        }
    }

    /// <summary>
    /// Integer overflow wraps here, since the project's default unchecked context applies.
    /// </summary>
    private static class MixOps
    {
        internal static int CombineXor(int left, int right)
        {
            return left ^ (right + 911363999);
        }

        internal static int MixAdd(int left, int right)
        {
            return (left - 1755126214) ^ (right - 284413548);
        }

        internal static int FoldXor(int left, int right)
        {
            return left ^ ((right - 1088208982) ^ (left - right));
        }
    }

    private sealed class ChecksumFinalizer
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ComputeFinalHash()
        {
            return MixOps.MixAdd(
                MixOps.MixAdd(ConstantHashes.ComputeConstantHash(), MixOps.CombineXor(GetID(typeof(ChecksumFinalizer)), SeedHashes.ComputeSeed())),
                GetID(typeof(ChecksumAggregator)));
        }
    }
}
