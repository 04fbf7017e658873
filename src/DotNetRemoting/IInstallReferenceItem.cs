/*
 * Declares a COM interface identified by its GUID, whose single method returns reference data
 * through an out pointer and an HRESULT-style int.
 */
namespace DotNetRemoting
{
  using System;
  using System.Runtime.InteropServices;
  using System.Security.Permissions;

  [ComImport]
  [Guid("582dac66-e678-449f-aba6-6faaec8a9394")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  interface IInstallReferenceItem
  {
    [PreserveSig]
    int GetReference(out IntPtr pRefData, int flags, IntPtr pvReserved);
  }
}
