/*
 * Exposes a COM group object to managed code through IDispatch, binding each member by its DispId.
 * Most properties are typed object and travel as VARIANTs, so callers must know what the COM side
 * stores in them. Methods take VARIANT, BSTR or int arguments. Properties and RetrieveDispatchMap
 * return further dispatch objects, which callers keep using through late binding.
 */
namespace LyricLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("BD66A3A9-DE7F-47A0-9B6A-B8C27821DA0A"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IGroupProxy
    {
        /// <summary>
        /// Rect, Text, RGBAImage, Image and Node are all object-typed, so any automation value can
        /// be assigned, and casting the result is left to the caller.
        /// </summary>
        [DispId(0x10001)]
        object Rect { [DispId(0x10001), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10001)] set; }

        [DispId(0x10002)]
        object Text { [DispId(0x10002), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x10002), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(0x10003)]
        object RGBAImage { [DispId(0x10003), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x10003), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(0x10004)]
        object Image { [DispId(0x10004), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x10004), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(0x10005)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10005)] get; [DispId(0x10005), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(0x10006)]
        bool AntiAlias { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10006)] get; [DispId(0x10006), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(0x10007)]
        int Type { [DispId(0x10007), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(0x10007), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(0x10008)]
        object Node { [DispId(0x10008), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10008)] set; }

        [DispId(0x10009)]
        string UniqueID { [DispId(0x10009), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10009)] set; }

        [DispId(0x1000a)]
        bool Continuous { [DispId(0x1000a), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1000a)] set; }

        /// <summary>
        /// AddNode uses DispId 1, outside the 0x10001 to 0x10011 range of the other members, and it
        /// must keep that id for Invoke to reach the same native method.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool AddNode([MarshalAs(UnmanagedType.Struct)] object varNode);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1000b)]
        void ClipRect(int iLeft, int iTop, int iWidth, int iHeight);
        /// <summary>
        /// The name goes out as a BSTR, and the result comes back as an IDispatch pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1000c)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Properties([MarshalAs(UnmanagedType.BStr)] string bstrName);
        /// <summary>
        /// Move passes three deltas and the Relative flag straight through, so the COM object alone
        /// decides how relative and absolute moves differ.
        /// </summary>
        [DispId(0x1000d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Move(int Delta_X, int Delta_Y, int Delta_Z, bool Relative);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1000e)]
        void Update();
        /// <summary>
        /// LoadFromURL and ThumbnailImage take a VARIANT data object and return only a success
        /// flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1000f)]
        bool LoadFromURL([MarshalAs(UnmanagedType.Struct)] object dataObject);
        [DispId(0x10010), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool ThumbnailImage([MarshalAs(UnmanagedType.Struct)] object dataObject);
        /// <summary>
        /// Returns an IDispatch object, which reaches managed code as a runtime callable wrapper
        /// like the other dispatch results.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10011)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object RetrieveDispatchMap();
    }
}
