/*
 * Declares a COM dispatch interface with read-write properties typed as strings, ints, bools and
 * untyped objects, and methods that mostly return bool or an IDispatch wrapper. Every call goes
 * through IDispatch::Invoke by DispId, so declaration order is free but each number must match the
 * COM object. The ids fall in two bands, 1 to 7 and 0x10001 to 0x10016. The high band reuses the
 * numbers ICharacterProxy gives Move, SetMaskOptions and GetMaskOptions.
 */
namespace LyricLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("52242294-46E3-409C-B659-F9D512424394"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IClockTimerProxy
    {
        [DispId(1)]
        string ResetTime { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] set; }

        [DispId(2)]
        string Format { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] set; }

        /// <summary>
        /// Justify takes DispId 6 from the low band although it is declared among the high-band
        /// properties; only the number matters to Invoke.
        /// </summary>
        [DispId(6)]
        int Justify { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Rect, Text, RGBAImage, Image and Node are untyped VARIANT properties, so what they hold
        /// is decided by the COM object and must be checked or cast by the caller.
        /// </summary>
        [DispId(0x10001)]
        object Rect { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10001)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10001)] set; }

        [DispId(0x10002)]
        object Text { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10002)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10002)] set; }

        [DispId(0x10003)]
        object RGBAImage { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10003)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10003)] set; }

        [DispId(0x10004)]
        object Image { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10004)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10004)] set; }

        [DispId(0x10005)]
        string Name { [DispId(0x10005), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x10005), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(0x10006)]
        bool AntiAlias { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10006)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10006)] set; }

        [DispId(0x10007)]
        int Type { [DispId(0x10007), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x10007), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(0x10008)]
        object Node { [DispId(0x10008), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x10008), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(0x10009)]
        string UniqueID { [DispId(0x10009), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10009)] set; }

        [DispId(0x1000a)]
        bool Continuous { [DispId(0x1000a), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1000a)] set; }

        [DispId(0x10014)]
        int MaskToLayer { [DispId(0x10014), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x10014), MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Action is DispId 3, placed after properties numbered up to 0x10014; Invoke resolves by
        /// id, so reordering these declarations changes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
        bool Action([MarshalAs(UnmanagedType.BStr)] string p1);
        [DispId(0x1000d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Move(int p1, int p2, int p3, bool p4);
        /// <summary>
        /// Update and ClipRect return void, so unlike the bool-returning methods they give the
        /// caller no success flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1000e)]
        void Update();
        [DispId(0x10015), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SetMaskOptions(bool bMask, bool bSoft, bool bInside, bool bTrim);
        /// <summary>
        /// Takes a BSTR and hands back a raw IDispatch wrapper that must be cast or called
        /// late-bound.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1000c)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Properties([MarshalAs(UnmanagedType.BStr)] string p1);
        /// <summary>
        /// UnmanagedType.Struct marshals the object argument as a VARIANT, so any value convertible
        /// to one, such as a string, can be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1000f)]
        bool LoadFromURL([MarshalAs(UnmanagedType.Struct)] object p1);
        [DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool ValidateFormat([MarshalAs(UnmanagedType.BStr)] string p1);
        [DispId(0x1000b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ClipRect(int p1, int p2, int p3, int p4);
        /// <summary>
        /// The four flags go by reference so the COM object can write them into the caller's
        /// variables.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10016)]
        bool GetMaskOptions(ref bool bMask, ref bool bSoft, ref bool bInside, ref bool bTrim);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10011)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object RetrieveDispatchMap();
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int AddNotification(int lFrame);
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DelNotification(int lID);
        /// <summary>
        /// Like LoadFromURL, the argument is sent as a VARIANT built from whatever object is
        /// passed.
        /// </summary>
        [DispId(0x10010), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool ThumbnailImage([MarshalAs(UnmanagedType.Struct)] object p1);
    }
}
