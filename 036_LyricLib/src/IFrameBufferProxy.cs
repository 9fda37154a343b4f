/*
 * Lets managed code call a late-bound COM object through a typed interface that has no managed
 * implementation of its own. Casting a runtime callable wrapper to this type makes the runtime
 * query the object for the interface GUID. Each later member access becomes an IDispatch Invoke
 * carrying the member's DispId, so the DispIds decide which native member runs, not the names or
 * their order. Several methods return further dispatch objects, which callers keep using through
 * late binding.
 */
namespace LyricLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID must match an interface id the COM object answers to, or casting its wrapper to
    /// this interface fails with an InvalidCastException.
    /// </summary>
    [ComImport, Guid("076BD024-928D-4C87-8E28-7BAB720A792F"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IFrameBufferProxy
    {
        /// <summary>
        /// Getter and setter share one DispId, and Invoke tells them apart by a property-get versus
        /// property-put flag, so both accessors of a property must keep the same id.
        /// </summary>
        [DispId(1)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// Typed as object, so the value travels as a VARIANT and the caller must cast or inspect
        /// whatever the COM side stores.
        /// </summary>
        [DispId(2)]
        object Resolution { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(3)]
        bool IsHD { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; [DispId(3), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(4)]
        bool Playing { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] set; }

        [DispId(5)]
        bool PlayingHw { [DispId(5), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] set; }

        [DispId(6)]
        bool Capturing { [MethodImpl(MethodImplOptions.InternalCall), DispId(6)] get; [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(7)]
        object Scene { [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(8)]
        string BoardType { [DispId(8), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(8), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(9)]
        int BoardNum { [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] get; [DispId(9), MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// FBIndex is a 16-bit short, so any assigned index must fit in -32768 to 32767.
        /// </summary>
        [DispId(10)]
        short FBIndex { [MethodImpl(MethodImplOptions.InternalCall), DispId(10)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(10)] set; }

        [DispId(11)]
        string MessagePath { [DispId(11), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(11)] set; }

        [DispId(12)]
        int MessageNumber { [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] set; }

        [DispId(13)]
        int MessageType { [DispId(13), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(13), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(14)]
        string ErrorMessage { [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] get; [DispId(14), MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// The DispIds mix decimal and hex: 15 is followed by 0x10, which is 16, so the sequence
        /// continues without a gap.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(15)]
        bool CanLoadMessage(bool pbWithClip);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10)]
        bool CanPlayMessage(bool pbWithClip);
        /// <summary>
        /// The effect name goes out as a BSTR, and the result comes back as an IDispatch pointer
        /// wrapped in a runtime callable wrapper.
        /// </summary>
        [DispId(0x11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Effect([MarshalAs(UnmanagedType.BStr)] string pEffectName, bool pbIn);
        /// <summary>
        /// Both effect arguments are marshalled as VARIANTs, so any automation value can be passed.
        /// </summary>
        [DispId(0x12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Play(int iOptions, [MarshalAs(UnmanagedType.Struct)] object pfxin, [MarshalAs(UnmanagedType.Struct)] object pfxout);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x13)]
        bool Load([MarshalAs(UnmanagedType.Struct)] object pFilename, int iOptions);
        /// <summary>
        /// DispId(20) is decimal and equals 0x14, filling the slot between 0x13 and 0x15.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(20)]
        bool Stop(int iOptions);
        [DispId(0x15), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ReleasePause();
        /// <summary>
        /// The four SceneBy lookups each take one BSTR key and return an IDispatch object, and the
        /// COM side decides what comes back when nothing matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x16)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object SceneByID([MarshalAs(UnmanagedType.BStr)] string pSceneID);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x17)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object SceneByName([MarshalAs(UnmanagedType.BStr)] string pSceneName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x18)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object SceneByFilename([MarshalAs(UnmanagedType.BStr)] string pSceneFilename);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x19)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object SceneByDescription([MarshalAs(UnmanagedType.BStr)] string pSceneDescription);
        /// <summary>
        /// SelectScene and DeleteScene take the scene as an IDispatch pointer and report back as a
        /// signed byte, not a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1a)]
        sbyte SelectScene([MarshalAs(UnmanagedType.IDispatch)] object pScene);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1b)]
        sbyte DeleteScene([MarshalAs(UnmanagedType.IDispatch)] object pScene);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1c)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object AddScene();
        /// <summary>
        /// Both the argument and the result are VARIANTs, so each is an untyped automation value.
        /// </summary>
        [DispId(0x1d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Scenes([MarshalAs(UnmanagedType.Struct)] object pSceneCollection);

        /// <summary>
        /// DispId(30) is decimal 0x1e, following the 0x1d used by Scenes.
        /// </summary>
        [DispId(30)]
        bool Use1to1PixelAspectForGraphicsImport { [DispId(30), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(30), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(0x1f)]
        string SerialNumber { [DispId(0x1f), MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x1f)] set; }

        /// <summary>
        /// pState is passed by reference, so the COM object writes the state for index i into the
        /// caller's variable, and the success flag comes back separately.
        /// </summary>
        [DispId(0x20), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool GetState(int i, ref int pState);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x21)]
        bool SetState(int i, int State);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x22)]
        bool ClearClip();
        [DispId(0x23), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object SceneWithFocus();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x24)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object SceneForUpdate();
    }
}
