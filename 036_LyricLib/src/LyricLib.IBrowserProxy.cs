/*
 * Declares a two-method COM dispatch interface whose calls return late-bound IDispatch wrappers,
 * reached on the COM side by DispIds 1 and 2.
 */
namespace LyricLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("9CC20A68-9B86-43DB-A62A-54F9B7E52F8D"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBrowserProxy
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Asset([MarshalAs(UnmanagedType.BStr)] string p1);
        /// <summary>
        /// The three strings go across as BSTRs and the int flag by value; the result must be cast
        /// or called late-bound before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object AssetSearch([MarshalAs(UnmanagedType.BStr)] string bstrAssetName, [MarshalAs(UnmanagedType.BStr)] string bstrField, [MarshalAs(UnmanagedType.BStr)] string bstrSearch, int iContainsFlag);
    }
}
