/*
 * Reports the client's Version number together with product code and operating system strings.
 */
using System;

namespace JalraNia.RemoteCommunication
{
    public interface IProductClientVersion
    {
        Version VersionNumber { get; }
        String ProductCodeString { get; }
        String OperatingSystemString { get; }
    }
}
