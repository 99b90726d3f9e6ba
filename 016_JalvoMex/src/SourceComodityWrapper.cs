/*
 * Wraps native Windows file and device-control calls so a caller can send a control code with a
 * marshaled structure as input and get a structure back as output. SendIoControlStructure sizes
 * and zeroes an unmanaged output buffer from the output object's runtime type, then passes it to
 * SendIoControl. SendIoControl does the same for the input and calls DeviceIoControl. Both return
 * 0 on success or the Win32 error code, and both free the buffers they allocate in finally blocks.
 * Outcome pairs a value with a VisitFlags error so callers can report success or failure without
 * exceptions.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Utils;
using JalraNia;

internal static class NativeMethods
{
    [DllImport("ntdll.dll", EntryPoint = "NtQueryInformationFile", ExactSpelling = true, SetLastError = true)]
    public static extern int NtQueryInformationFile(IntPtr FileHandle, ref StatusBlock IoStatus, IntPtr FileInformation, UInt32 length, Int32 FileInformationClass);

    [DllImport("ntdll.dll", EntryPoint = "NtCreateFile", ExactSpelling = true, SetLastError = true)]
    public static extern int NtCreateFile(out IntPtr FileHandle, FileAccess DesiredAccess, ref ObjectAttributes ObjAttribs, ref StatusBlock IoStatus, ref long AllocSize, uint FileAttributes, FileShare ShareAccess, uint CreateDisposition, uint CreateOptions, IntPtr EaBuffer, uint EaLength);

    [DllImport("kernel32.dll", EntryPoint = "DeviceIoControl", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
    public static extern Boolean DeviceIoControl(IntPtr hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize, IntPtr lpOutBuffer, uint nOutBufferSize, out uint lpBytesReturned, IntPtr lpOverlapped);

    [DllImport("kernel32.dll", EntryPoint = "CreateFile", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern IntPtr CreateFile(String lpFileName, FileAccess dwDesiredAccess, FileShare dwShareMode, IntPtr pSecurityAttributes, JalvoMex.PassiveObservers.UsnReader.CreationDisposition dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

    [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
    public static extern Boolean CloseHandle(IntPtr hHandle);

    /// <summary>
    /// The ZeroMemory method fills a block of memory with zeros.
    /// </summary>
    /// <param name="startAddress">A pointer to the starting address of the block of memory to fill with zeros.</param>
    /// <param name="size">The size of the block of memory to fill with zeros, in bytes.</param>
    [DllImport("Kernel32.dll", EntryPoint = "RtlZeroMemory")]
    public static extern void ZeroMemory(IntPtr startAddress, IntPtr size);

    public static void AdvancePointerBySize(ref IntPtr pointer, Type type)
    {
        // Goes through ToInt64, so 64-bit addresses are kept whole.
        pointer = new IntPtr(pointer.ToInt64() + Marshal.SizeOf(type));
    }

    /// <summary>
    /// The offset may be negative to move backwards. Like AdvancePointerBySize, it adds through
    /// Int64, so a 4-byte step from 0x1000 gives 0x1004.
    /// </summary>
    public static void AdvancePointerBy(ref IntPtr pointer, int offset)
    {
        pointer = new IntPtr(pointer.ToInt64() + offset);
    }

    /// <summary>
    /// Returns 0 when DeviceIoControl succeeds and otherwise the Win32 error from
    /// GetLastWin32Error. bytesReturned is filled from the call even when it fails. A null input
    /// sends a null pointer with size 0.
    /// </summary>
    public static Int32 SendIoControl(IntPtr device, UInt32 controlCode, object input, IntPtr outputBuffer, Int32 outputSize, out Int32 bytesReturned)
    {
        bytesReturned = 0;
        IntPtr inputBuffer = IntPtr.Zero;
        Int32 inputSize = 0;

        try
        {
            if (input != null)
            {
                inputSize = Marshal.SizeOf(input);
                inputBuffer = Marshal.AllocHGlobal(inputSize);
                // The buffer is zeroed before marshaling, so bytes that the structure does not set
                // reach the device as zeros.
                ZeroMemory(inputBuffer, new IntPtr(inputSize));
                Marshal.StructureToPtr(input, inputBuffer, true);
            }

            UInt32 ret;

            bool bRet = DeviceIoControl(device, controlCode, inputBuffer, (uint)inputSize, outputBuffer, (uint)outputSize, out ret, IntPtr.Zero);

            bytesReturned = (int)ret;

            if (!bRet)
            {
                int err = Marshal.GetLastWin32Error();
                return err;
            }

            return 0;
        }
        finally
        {
            if (inputBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(inputBuffer);
            }
        }
    }

    /// <summary>
    /// On the way in, output is used only for its runtime type and size. On success it is replaced
    /// by a new object read back from the buffer. On failure it is left unchanged, and a null
    /// output sends no output buffer at all.
    /// </summary>
    public static Int32 SendIoControlStructure(IntPtr device, UInt32 controlCode, object input, ref object output)
    {
        IntPtr outputBuffer = IntPtr.Zero;
        Int32 outputSize = 0;

        try
        {
            if (output != null)
            {
                outputSize = Marshal.SizeOf(output);
                outputBuffer = Marshal.AllocHGlobal(outputSize);
                ZeroMemory(outputBuffer, new IntPtr(outputSize));
            }

            int ret;
            Int32 IoRet = SendIoControl(device, controlCode, input, outputBuffer, outputSize, out ret);

            if (IoRet != 0)
            {
                return IoRet;
            }

            // Only reached when the call succeeded, so the buffer holds what the device wrote over
            // the zeroed memory.
            if (outputBuffer != IntPtr.Zero)
            {
                output = Marshal.PtrToStructure(outputBuffer, output.GetType());
            }

            return IoRet;
        }
        finally
        {
            if (outputBuffer != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(outputBuffer);
            }
        }
    }
}

/// <summary>
/// Carries either a value or a VisitFlags error, chosen by which constructor is used.
/// </summary>
internal sealed class Outcome<T>
{
    readonly T value;
    readonly bool isSuccess;
    readonly VisitFlags error;

    /// <summary>
    /// A successful outcome still stores VisitFlags.Abort as its error, so GetError alone cannot
    /// tell success from failure. Check IsSuccess first.
    /// </summary>
    public Outcome(T result)
    {
        value = result;
        error = VisitFlags.Abort;
        isSuccess = true;
    }

    /// <summary>
    /// The value stays at default(T) for a failure.
    /// </summary>
    public Outcome(VisitFlags failure)
    {
        error = failure;
        isSuccess = false;
    }

    public bool IsSuccess()
    {
        return isSuccess;
    }

    public T GetValue()
    {
        return value;
    }

    public VisitFlags GetError()
    {
        return error;
    }
}
