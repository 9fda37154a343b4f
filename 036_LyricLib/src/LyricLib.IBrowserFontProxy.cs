/*
 * Declares the managed view of a COM automation interface identified by its GUID. Because it is
 * marked InterfaceIsIDispatch, every property and method goes through IDispatch::Invoke using its
 * DispId, so those numbers must match the COM object, while the C# names and declaration order do
 * not matter.
 */
namespace LyricLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("4F40AC01-5CCB-498F-BD78-6695FA70856E"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBrowserFontProxy
    {
        /// <summary>
        /// Get and set share DispId 1, as in every read-write property here; Invoke tells them
        /// apart by the property-get or property-put flag.
        /// </summary>
        [DispId(1)]
        string StyleName { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] set; }

        [DispId(2)]
        string TypeFace { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] set; }

        [DispId(3)]
        string FontFile { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] set; }

        [DispId(4)]
        bool IsBitmapFont { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] set; }

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(5)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object BitmapFont(int p1);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(6)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Font();
        [DispId(7)]
        string FontKey { [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(7)] set; }

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
        bool Delete();
        /// <summary>
        /// IndexerName exposes this int-keyed accessor as RGBChar to languages without indexers,
        /// while C# writes proxy[i]; both directions use DispId 9 and pass the string as a BSTR.
        /// </summary>
        [IndexerName("RGBChar"), DispId(9)]
        string this[int p1]
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(9)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(9)]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
