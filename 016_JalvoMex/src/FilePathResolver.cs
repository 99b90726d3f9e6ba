/*
 * Turns a volume file reference number into that file's path, appends it to a caller's
 * StringBuilder and caches the result per reference. A lookup writes the 8-byte reference as a
 * native object name, with the volume handle as root directory. It then opens the file with
 * NtCreateFile and reads its name into one shared unmanaged buffer with NtQueryInformationFile.
 * Successes and failures are both cached, under a lock that also serializes use of the shared
 * buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// A little class that caches the paths resolved from file reference numbers of a volume.
/// </summary>
internal sealed class FilePathResolver : IDisposable {
    /// <summary>
    /// Byte size of the shared name buffer; it must hold a 4-byte length field plus the UTF-16
    /// name.
    /// </summary>
    private const Int32 PathBufferLength = 512;

    private readonly IntPtr _volumeHandle;
    /// <summary>
    /// Allocated once in the constructor, reused by every lookup and released only by Dispose.
    /// </summary>
    private readonly IntPtr _pathBuffer;
    private readonly string _volumeDriveLetter;
    /// <summary>
    /// Maps a reference to its path, or to null when opening or querying failed; entries are never
    /// removed, so a failed reference is not tried again.
    /// </summary>
    private readonly Dictionary<UInt64, String> _memoryCache = new Dictionary<UInt64, String>();
    private readonly Object _pathLock = new Object();

    private readonly Dictionary<UInt64, Int32> _timeToLive = new Dictionary<UInt64, Int32>();

    public FilePathResolver(IntPtr newVolumeHandle, String newVolumeDriveLetter) {
        this._volumeHandle = newVolumeHandle;
        this._pathBuffer = Marshal.AllocHGlobal(PathBufferLength);
        this._volumeDriveLetter = newVolumeDriveLetter;
    }

    public void Dispose() {
        Marshal.FreeHGlobal(this._pathBuffer);
    }

    protected void ResolvePathById(UInt64 reference, ref StringBuilder outputStringCache) {
        lock (this._pathLock) {
            if (this._memoryCache.ContainsKey(reference)) {
                // A cached failure sets the caller's builder variable to null instead of
                // appending, so callers must check it after each call.
                if (this._memoryCache[reference] == null)
                    outputStringCache = null;
                else
                    outputStringCache.Append(this._memoryCache[reference]);
                return;
            } else {
                // Marshal.SizeOf of a UInt64 is 8, so the name buffer holds exactly the
                // reference's 8 bytes, with length and maximum length both 8.
                UInt16 pathBufferSize = (UInt16)Marshal.SizeOf(reference);
                IntPtr buffer = Marshal.AllocHGlobal(pathBufferSize);
                Marshal.WriteInt64(buffer, (Int64)reference);

                UnicodeStringHeader fileId = new UnicodeStringHeader();
                fileId.Length = pathBufferSize;
                fileId.MaximumLength = pathBufferSize;
                fileId.Buffer = buffer;

                IntPtr fileRoot = Marshal.AllocHGlobal(Marshal.SizeOf(fileId));
                Marshal.StructureToPtr(fileId, fileRoot, true);

                ObjectAttributes attributes = new ObjectAttributes();
                attributes.Length = Marshal.SizeOf(attributes);
                attributes.RootDirectory = this._volumeHandle;
                attributes.ObjectName = fileRoot;
                attributes.Attributes = 0x00000040;
                attributes.SecurityDescriptor = IntPtr.Zero;
                attributes.SecurityQualityOfService = IntPtr.Zero;
                IntPtr attributesPtr = Marshal.AllocHGlobal(Marshal.SizeOf(attributes));
                Marshal.StructureToPtr(attributes, attributesPtr, true);

                IntPtr handle;
                StatusBlock block = new StatusBlock();
                Int64 allocSize = 0;
                Int32 status = NativeMethods.NtCreateFile(out handle, FileAccess.Read, ref attributes, ref block, ref allocSize, 0x00000000,
                    FileShare.ReadWrite, 0x00000001, 0x00002000 | 0x00004000, IntPtr.Zero, 0x00000000);
                // Any non-zero status counts as failure: the three allocations are freed, the
                // failure is cached and the caller's builder is set to null.
                if (status != 0) {
                    Marshal.FreeHGlobal(buffer);
                    Marshal.FreeHGlobal(fileRoot);
                    Marshal.FreeHGlobal(attributesPtr);
                    this._memoryCache.Add(reference, null);
                    this._timeToLive.Add(reference, 1);
                    outputStringCache = null;
                    return;
                }
                status = NativeMethods.NtQueryInformationFile(handle, ref block, this._pathBuffer,
                        (UInt32)PathBufferLength, 9 /* FileNameInformation */);
                if (status != 0) {
                    Marshal.FreeHGlobal(buffer);
                    Marshal.FreeHGlobal(fileRoot);
                    Marshal.FreeHGlobal(attributesPtr);
                    NativeMethods.CloseHandle(handle);
                    this._memoryCache.Add(reference, null);
                    this._timeToLive.Add(reference, 1);
                    outputStringCache = null;
                    return;
                }
                IntPtr bufferPointer = this._pathBuffer;
                // The buffer starts with a 32-bit byte count followed by UTF-16 text; a count of
                // 20 gives 10 characters read after skipping the 4-byte field.
                Int32 pathLength = Marshal.ReadInt32(bufferPointer);

                NativeMethods.AdvancePointerBy(ref bufferPointer, sizeof(UInt32));
                String foundPath = Marshal.PtrToStringUni(bufferPointer, pathLength / sizeof(char));
                outputStringCache.Append(foundPath);
                Marshal.FreeHGlobal(buffer);
                Marshal.FreeHGlobal(fileRoot);
                Marshal.FreeHGlobal(attributesPtr);
                NativeMethods.CloseHandle(handle);

                this._memoryCache.Add(reference, foundPath);
                this._timeToLive.Add(reference, 1);
            }
        }
    }

    public void ResolveIntoBuilder(UInt64 reference, ref StringBuilder outputStringCache) {
        this.ResolvePathById(reference, ref outputStringCache);
    }

    public void ResolveWithPrefix(UInt64 reference, ref StringBuilder outputStringCache) {
        // The drive letter is appended before resolving; on failure the caller's builder becomes
        // null, so the prefix is lost with it.
        outputStringCache.Append(this._volumeDriveLetter);
        this.ResolveIntoBuilder(reference, ref outputStringCache);
    }
}
