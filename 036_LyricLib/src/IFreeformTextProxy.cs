/*
 * Gives managed code typed, late-bound access to a COM text object, dispatching every property and
 * method through IDispatch by DispId. The ids run from 0x10001 to 0x10009, and each is used
 * exactly once.
 */
namespace LyricLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("2812C227-20BE-48F3-9C19-0B68BF718E4F"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IFreeformTextProxy
    {
        [DispId(0x10001)]
        object Font { [DispId(0x10001), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10001)] set; }

        /// <summary>
        /// Text and TextNoUpdate have separate ids, so each one reaches its own native member.
        /// </summary>
        [DispId(0x10003)]
        string Text { [DispId(0x10003), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x10003), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(0x10004)]
        string TextNoUpdate { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10004)] get; [DispId(0x10004), MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// UnicodeText is object-typed and travels as a VARIANT, unlike the string-typed Text.
        /// </summary>
        [DispId(0x10007)]
        object UnicodeText { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10007)] get; [DispId(0x10007), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(0x10008)]
        bool IsUnicode { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10008)] get; [DispId(0x10008), MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Declared as a method rather than a property, although its id 0x10002 sits among the
        /// property ids, and the result comes back as a BSTR.
        /// </summary>
        [DispId(0x10002), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string TextNoTrim();
        /// <summary>
        /// Each character lookup takes an index and returns a dispatch object, and no managed code
        /// range-checks iCharIndex before the call.
        /// </summary>
        [DispId(0x10005), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CharsFont(int iCharIndex);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10006)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CharsRect(int iCharIndex);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10009)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CharacterData(int iCharIndex);
    }
}
