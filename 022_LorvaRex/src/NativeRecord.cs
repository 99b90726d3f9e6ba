/*
 * A class holding four Int32 fields followed by four strings, all starting at zero or empty, with
 * sequential layout so marshalling keeps field order.
 */
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal sealed class NativeRecord
{
    public Int32 code = 0;
    public Int32 flags = 0;
    public Int32 reserved = 0;
    public Int32 count = 0;
    public String name = String.Empty;
    public String path = String.Empty;
    public String owner = String.Empty;
    public String group = String.Empty;

    public NativeRecord()
    {
    }
}
