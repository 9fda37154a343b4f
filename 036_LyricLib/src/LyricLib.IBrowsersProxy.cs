/*
 * Declares a COM dispatch interface offering an int count, a string per int argument and a
 * late-bound object per string argument, each called by DispId.
 */
namespace LyricLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("B921AAB6-AA8B-44EF-9EE9-2AD5E2BF37FC"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBrowsersProxy
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        int Count();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string DataSource(int p1);
        /// <summary>
        /// Unlike DataSource this takes a BSTR, and the IDispatch it returns comes back as a plain
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Browser([MarshalAs(UnmanagedType.BStr)] string p1);
    }
}
