/*
 * Builds an unmanaged copy of a security descriptor with the DiscretionaryAclPresent flag and no
 * owner, group or ACLs. The class is laid out sequentially for native calls, and its memory is
 * freed only by Dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.AccessControl;

[StructLayout(LayoutKind.Sequential)]
internal sealed class SecurityDescriptorBuffer : IDisposable
{
    internal int Size;
    internal IntPtr Buffer;
    internal int Revision;

    public static SecurityDescriptorBuffer CreateDefault() { RawSecurityDescriptor rawSecurityDescriptor = new RawSecurityDescriptor(ControlFlags.DiscretionaryAclPresent, null, null, null, null);
        SecurityDescriptorBuffer result = new SecurityDescriptorBuffer();
        // Size is the marshaled size of this class's own three fields, not the length of the
        // descriptor bytes.
        result.Size = Marshal.SizeOf(typeof(SecurityDescriptorBuffer));
        result.Revision = 1;
        byte[] binaryForm = new byte[rawSecurityDescriptor.BinaryLength];
        rawSecurityDescriptor.GetBinaryForm(binaryForm, 0);
        result.Buffer = Marshal.AllocHGlobal(binaryForm.Length);
        Marshal.Copy(binaryForm, 0, result.Buffer, binaryForm.Length);
        return result;
    }

    public void Dispose() {
        // Clearing Buffer under the lock means repeated Dispose calls free the memory only once.
        lock (this)
        {
            if (Buffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(Buffer);
                Buffer = IntPtr.Zero;
            }
        }
    }
}
