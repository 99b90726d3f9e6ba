/*
 * Produces a 64-bit identity value for each build from the executing assembly's public key token,
 * its simple name and the metadata tokens of nested types, and keeps it encrypted in a static
 * cipher instance. ComputeIdentityHash first checks that its caller, and the frame above that
 * caller, are in this assembly. Under a lock it then decrypts the cached value, or on the first
 * call builds a byte list, mixes it into a hash, XORs in a constant and encrypts the result for
 * later calls. The seed classes call each other in a chain that ends in TypeSeed, so their output
 * depends only on metadata tokens and constants.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.CompilerServices;

/// <summary>
/// Computes identity value of the executing assembly
/// </summary>
internal static class AssemblyIdentityHasher
{
    /// <summary>
    /// Four 32-bit key words used by both Encrypt and Decrypt. Both methods load them into the same
    /// slots, which is what lets Decrypt reverse Encrypt.
    /// </summary>
    const int KeyPart0 = 0x00000000;
    const int KeyPart1 = 0x00000000;
    const int KeyPart2 = 0x00000000;
    const int KeyPart3 = 0x00000000;

    /// <summary>
    /// Holds the cached identity value in encrypted form and is also the lock object, so the first
    /// computation runs once even when callers are concurrent.
    /// </summary>
    private static TeaCipher m_pi_Secure = new TeaCipher();
    /// <summary>
    /// Stays false until the first computation finishes. It is written only inside the lock, after
    /// Encrypt has stored the value.
    /// </summary>
    private static bool m_pi_Stored;

    /// <summary>
    /// NoInlining keeps this method as its own stack frame, which the frame index used by
    /// CheckStackTrace relies on.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long ComputeIdentityHash()
    {
        // Returns zero unless the calling assembly is this one and the caller's caller is also
        // declared in this assembly.
        if (Assembly.GetCallingAssembly() != typeof(AssemblyIdentityHasher).Assembly || !CheckStackTrace())
            return 0L;

        long returnValue;

        lock (m_pi_Secure)
        {
            // Decrypting before the flag check does no harm: when nothing is stored yet, this
            // result is replaced below.
            returnValue = m_pi_Secure.Decrypt();
            // The stored flag tells whether the cipher holds a computed value yet.
            if (!m_pi_Stored)
            {
                Assembly entryAssembly = Assembly.GetExecutingAssembly();
                List<byte> processInfo = new List<byte>();

                // If GetName throws, the name is rebuilt by parsing FullName, so the token and
                // simple name are still available.
                AssemblyName entryInfo = null;
                try
                {
                    entryInfo = entryAssembly.GetName();
                }
                catch
                {
                    entryInfo = new AssemblyName(entryAssembly.FullName);
                }

                byte[] publicKey = entryInfo.GetPublicKeyToken();
                // An empty token is treated like a missing one, so an unsigned assembly adds no
                // token bytes and its input starts with the UTF-16 name.
                if (null != publicKey && 0 == publicKey.Length)
                    publicKey = null;

                if (null != publicKey)
                    processInfo.AddRange(publicKey);

                processInfo.AddRange(Encoding.Unicode.GetBytes(entryInfo.Name));

                unchecked
                {
                    // The top byte of a type definition token is its table number, so it is the
                    // same for every nested type; both seeds change when types are added, removed
                    // or reordered.
                    int iidCore = GetTypeToken(typeof(AssemblyIdentityHasher));
                    int iidMixer = OffsetSeed.ComputeOffsetSeed();

                    // The eight bytes interleave the two seeds. iidCore gives bits 24, 8, 16 and 0
                    // at positions 0, 2, 4 and 6, and iidMixer gives bits 16, 0, 8 and 24 at
                    // positions 1, 3, 5 and 7. Reordering them changes every result.
                    processInfo.Add((byte)(iidCore >> 24));
                    processInfo.Add((byte)(iidMixer >> 16));

                    processInfo.Add((byte)(iidCore >> 8));
                    processInfo.Add((byte)iidMixer);

                    processInfo.Add((byte)(iidCore >> 16));
                    processInfo.Add((byte)(iidMixer >> 8));
                    processInfo.Add((byte)iidCore);
                    processInfo.Add((byte)(iidMixer >> 24));
                }

                int length = processInfo.Count;
                ulong hash = 0;
                // Mixing wraps modulo 2^64. Example starting from hash 0 with byte 5: the add
                // gives 0x5, adding hash << 20 gives 0x500005, and XOR with hash >> 12 (0x500)
                // gives 0x500505.
                for (int i = 0; i != length; i++)
                {
                    hash += processInfo[i];
                    hash += hash << 20;
                    hash ^= hash >> 12;

                    // Each byte is zeroed once it is consumed, so the list no longer holds the
                    // assembled input after the loop.
                    processInfo[i] = 0;
                }

                // A final mix spreads the bits across all 64 before the unchecked cast to long,
                // which keeps the bit pattern.
                hash += hash << 6;
                hash ^= hash >> 22;
                hash += hash << 30;
                returnValue = unchecked((long)hash);
                returnValue ^= -1724001990474309587L;

                // Encrypt runs before the flag is set, so a later call never sees the flag as true
                // without a stored value.
                m_pi_Secure.Encrypt(returnValue);
                m_pi_Stored = true;
            }
        }
        return returnValue;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static bool CheckStackTrace()
    {
        // Frame 3 counted from CheckSingleFrame is the caller of the method that called
        // CheckStackTrace: 0 is CheckSingleFrame, 1 is CheckStackTrace, 2 is that method, 3 is its
        // caller.
        if (!CheckSingleFrame(3))
            return false;
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static bool CheckSingleFrame(int frame)
    {
        StackTrace stackTrace = new StackTrace();

        StackFrame stackFrame = stackTrace.GetFrame(frame);
        MethodBase method = (null == stackFrame) ? null : stackFrame.GetMethod();

        Type declaringType = (null == method) ? null : method.DeclaringType;
        // A frame declared by RuntimeMethodHandle is rejected, and so is a missing frame, method
        // or type. A stack shorter than four frames therefore fails the check.
        if (typeof(RuntimeMethodHandle) == declaringType)
            return false;
        if (null == declaringType)
            return false;
        if (declaringType.Assembly != typeof(AssemblyIdentityHasher).Assembly)
            return false;

        return true;
    }

    static int GetTypeToken(Type type)
    {
        // MetadataToken is fixed for a given compiled assembly, so every seed below gives the same
        // result within one build.
        return type.MetadataToken;
    }

    private sealed class RuntimeSeed
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeRuntimeSeed()
        {
            return SeedMixer.Combine(GetTypeToken(typeof(MaskSeed)), GetTypeToken(typeof(TypeSeed)) ^ SeedMixer.Blend(GetTypeToken(typeof(RuntimeSeed)), SeedMixer.Fold(GetTypeToken(typeof(SaltSeed)), TypeSeed.ComputeTypeSeed())));
        }
    }

    /// <summary>
    /// Stores a 64-bit value as two encrypted 32-bit halves using 32 rounds. Both methods refuse to
    /// work unless called from this assembly with the frame check passing: Decrypt then returns a
    /// fixed constant, and Encrypt leaves the fields unchanged.
    /// </summary>
    private sealed class TeaCipher
    {
        int m_entry1;
        int m_entry2;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal long Decrypt()
        {
            if (Assembly.GetCallingAssembly() != typeof(TeaCipher).Assembly)
                return 2918384L;

            if (!CheckStackTrace())
                return 2918384L;

            int[] key = new int[4];
            key[3] = KeyPart3;
            key[1] = KeyPart1;
            key[2] = KeyPart2;
            key[0] = KeyPart0;

            unchecked
            {
                int int_entry1 = m_entry1;
                int int_entry2 = m_entry2;

                // Decryption starts the sum at 32 times delta truncated to 32 bits, which is
                // 0xC6EF3720, and steps it down by delta each round. This replays the encryption
                // sums in reverse, with the half-rounds and key index expressions swapped to match
                // Encrypt.
                int delta = (int)0x9E3779B9;
                int X = (int)0xC6EF3720;

                for (int i = 0; i != 32; i++)
                {
                    int_entry2 -= (((int_entry1 << 4) ^ (int_entry1 >> 5)) + int_entry1) ^ (X + key[(X >> 11) & 3]);
                    X -= delta;
                    int_entry1 -= (((int_entry2 << 4) ^ (int_entry2 >> 5)) + int_entry2) ^ (X + key[X & 3]);
                }

                for (int i = 0; i != 4; i++)
                {
                    key[i] = 0;
                }

                // The low word passes through uint so its sign bit cannot set the high 32 bits.
                // Without it, an int_entry1 of -1 would fill the upper half.
                ulong retVal = (ulong)int_entry2 << 32;
                retVal |= (uint)int_entry1;

                return (long)retVal;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Encrypt(long pi)
        {
            if (Assembly.GetCallingAssembly() != typeof(TeaCipher).Assembly)
                return;

            if (!CheckStackTrace())
                return;

            int[] key = new int[4];
            key[1] = KeyPart1;
            key[0] = KeyPart0;
            key[2] = KeyPart2;
            key[3] = KeyPart3;

            unchecked
            {
                int delta = (int)0x9E3779B9;
                // The low 32 bits go to int_entry1 and the high 32 bits to int_entry2, the same
                // split Decrypt reassembles.
                int int_entry1 = (int)pi;
                int int_entry2 = (int)(pi >> 32);
                int current = 0;

                for (int i = 0; i != 32; i++)
                {
                    int_entry1 += (((int_entry2 << 4) ^ (int_entry2 >> 5)) + int_entry2) ^ (current + key[current & 3]);
                    current += delta;
                    int_entry2 += (((int_entry1 << 4) ^ (int_entry1 >> 5)) + int_entry1) ^ (current + key[(current >> 11) & 3]);
                }

                // The local key copy is cleared after use, as Decrypt also does.
                for (int i = 0; i != 4; i++)
                {
                    key[i] = 0;
                }

                m_entry1 = int_entry1;
                m_entry2 = int_entry2;
            }
        }
    }

    private sealed class SaltSeed
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSaltSeed()
        {
            return SeedMixer.Combine(GetTypeToken(typeof(SaltSeed)), SeedMixer.Fold(SeedMixer.Blend(GetTypeToken(typeof(ModuleSeed)), GetTypeToken(typeof(OffsetSeed))), SeedMixer.Fold(GetTypeToken(typeof(MaskSeed)) ^ 1800042241, ModuleSeed.ComputeModuleSeed())));
        }
    }

    private sealed class TypeSeed
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeTypeSeed()
        {
            return SeedMixer.Fold(GetTypeToken(typeof(TypeSeed)), SeedMixer.Combine(GetTypeToken(typeof(OffsetSeed)), SeedMixer.Blend(GetTypeToken(typeof(RuntimeSeed)), SeedMixer.Fold(GetTypeToken(typeof(MaskSeed)), SeedMixer.Combine(GetTypeToken(typeof(ModuleSeed)), GetTypeToken(typeof(SaltSeed)))))));
        }
    }

    private sealed class MaskSeed
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeMaskSeed()
        {
            return SeedMixer.Fold(SeedMixer.Combine(RuntimeSeed.ComputeRuntimeSeed() ^ 527758446, GetTypeToken(typeof(TypeSeed))), SeedMixer.Blend(GetTypeToken(typeof(OffsetSeed)) ^ GetTypeToken(typeof(SaltSeed)), 1050154939));
        }
    }

    private sealed class OffsetSeed
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeOffsetSeed()
        {
            // Calls SaltSeed, which calls ModuleSeed, then MaskSeed, then RuntimeSeed, then
            // TypeSeed. TypeSeed only reads tokens, so the chain ends there.
            return SeedMixer.Fold(SeedMixer.Blend(GetTypeToken(typeof(RuntimeSeed)), SeedMixer.Fold(GetTypeToken(typeof(OffsetSeed)), GetTypeToken(typeof(ModuleSeed)))), SaltSeed.ComputeSaltSeed());
        }
    }

    /// <summary>
    /// All three operations are unchecked, so additions wrap instead of throwing. For example,
    /// Combine(0, 0) is 820657602.
    /// </summary>
    private static class SeedMixer
    {
        internal static int Combine(int one, int two)
        {
            return unchecked(one ^ (two + 820657602));
        }

        internal static int Blend(int one, int two)
        {
            return unchecked((one + 1853465799) ^ (two + 1069298861));
        }

        internal static int Fold(int one, int two)
        {
            return unchecked(one ^ ((two - 449465651) ^ (one - two)));
        }
    }

    private sealed class ModuleSeed
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeModuleSeed()
        {
            return SeedMixer.Blend(SeedMixer.Blend(MaskSeed.ComputeMaskSeed(), SeedMixer.Combine(GetTypeToken(typeof(ModuleSeed)), RuntimeSeed.ComputeRuntimeSeed())), GetTypeToken(typeof(SaltSeed)));
        }
    }
}
