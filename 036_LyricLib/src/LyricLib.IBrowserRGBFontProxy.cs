/*
 * Declares a COM dispatch interface with one read-write int property and one int-to-string method,
 * both reached by DispId.
 */
namespace LyricLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("9A68C5EB-2C8C-4C91-88F2-59DC37A4AE95"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IBrowserRGBFontProxy
    {
        [DispId(1)]
        int RecordCount { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] set; }

        /// <summary>
        /// The returned BSTR is copied into a managed string and freed by the marshaler.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string PathAndFile(int p1);
    }
}
