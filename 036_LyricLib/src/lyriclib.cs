/*
 * Declares managed views of six late-bound COM automation interfaces so that .NET code can drive
 * an external component through IDispatch. None of them is implemented here. The runtime supplies
 * every member and turns each call into an IDispatch invoke that carries the member's DispId, with
 * strings sent as BSTRs and object values as VARIANTs. Several members return bare dispatch
 * objects typed as object, so callers cast those results to the interface they need. Nothing is
 * cached on the managed side: every property read or write goes to the COM object.
 */
namespace LyricLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A dispatch-only interface identified by its Guid. Calls are matched by DispId rather than by
    /// vtable slot, so the numbers, not the declaration order, must agree with the server. That is
    /// why PaleteEntry can sit last while carrying DispId 1. FNonExtensible marks the interface as
    /// one that gains no members at run time.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FNonExtensible), Guid("b087f0da-74ee-486c-a407-6c65b87ff977")]
    public interface IPalette
    {
        /// <summary>
        /// The getter and setter share DispId 2. IDispatch tells them apart by the property-get
        /// versus property-put invoke flag, and every property in these interfaces relies on the
        /// same scheme.
        /// </summary>
        [DispId(2)]
        string PaletteName { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(3)]
        int CurrentColor { [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// PreserveSig keeps the declared return value as the call's result. The returned dispatch
        /// pointer is wrapped in a runtime callable wrapper and handed back as object. Casting it
        /// to one of these interfaces queries the COM object for that Guid and throws
        /// InvalidCastException if the object lacks it.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object PaleteEntry(int idx);
    }

    /// <summary>
    /// The DispIds here are 1 to 5, 8, 10 and 11. The server ids 6, 7 and 9 are not reachable
    /// through this declaration, and any member added later must reuse the server's exact number.
    /// </summary>
    [ComImport, Guid("8cd027bd-3b12-4f08-9ffa-413030a9c197"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FNonExtensible)]
    public interface IPlayListEntryProxy
    {
        [DispId(1)]
        string Control { [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(2)]
        string Parameter { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(3)]
        string Effect { [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(4)]
        string Speed { [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(5)]
        string File { [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(8)]
        string Channel { [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// Color and BackColor are declared int, not string like the other properties here, so they
        /// cross as 32-bit integers. Any packing of channels inside that int is left to the server.
        /// </summary>
        [DispId(10)]
        int Color { [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(11)]
        int BackColor { [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    }

    /// <summary>
    /// Methods and properties share one DispId space. The methods use 1 to 9, 12, 14, 17 and 18,
    /// while the properties use 10, 11, 13, 15, 0x10 (16) and 0x13 (19). A new member must avoid
    /// all of these.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FNonExtensible), Guid("e668379d-c7a8-45a0-8845-60539472acb1"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPlayListProxy
    {
        /// <summary>
        /// A managed bool parameter on a dispatch call is converted to the automation boolean type,
        /// so the server receives VARIANT_BOOL true or false.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Play(bool p1);
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Stop();
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Step(bool p1);
        /// <summary>
        /// Returns a dispatch object for the given index as a plain object, which the caller casts
        /// as it needs.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object GetItem(int p1);
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Delete(int p1);
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void DeleteAll();
        [DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Save([MarshalAs(UnmanagedType.BStr)] string p1);
        /// <summary>
        /// The first eight strings are required. Because p9, p10 and p11 carry OptionalAttribute,
        /// C# lets callers omit them from the end. An omitted object argument is sent as
        /// Type.Missing, which the runtime passes as a missing-argument VARIANT, and an omitted
        /// string arrives as null.
        /// </summary>
        [DispId(8), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int Add([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.BStr)] string p2, [MarshalAs(UnmanagedType.BStr)] string p3, [MarshalAs(UnmanagedType.BStr)] string p4, [MarshalAs(UnmanagedType.BStr)] string p5, [MarshalAs(UnmanagedType.BStr)] string p6, [MarshalAs(UnmanagedType.BStr)] string p7, [MarshalAs(UnmanagedType.BStr)] string p8, [Optional, MarshalAs(UnmanagedType.BStr)] string p9, [Optional, MarshalAs(UnmanagedType.Struct)] object p10, [Optional, MarshalAs(UnmanagedType.Struct)] object p11);
        /// <summary>
        /// p2 and p3 are marshaled as VARIANTs, so any automation-compatible value can be passed,
        /// such as an int, a string, an array or a COM object.
        /// </summary>
        [DispId(9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AddWithParam([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.Struct)] object p2, [MarshalAs(UnmanagedType.Struct)] object p3);
        /// <summary>
        /// The two bool arguments become automation booleans, and p5 travels as a VARIANT like the
        /// object arguments of Add.
        /// </summary>
        [DispId(12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AddField([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.BStr)] string p2, bool p3, bool p4, [MarshalAs(UnmanagedType.Struct)] object p5);
        /// <summary>
        /// All five arguments are 32-bit integers passed by value in order p1 to p5; the dispatch
        /// layer does no range checking of its own.
        /// </summary>
        [DispId(14), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Flash(int p1, int p2, int p3, int p4, int p5);
        [DispId(17), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Take(bool p1);
        /// <summary>
        /// The server's automation boolean result is converted back into a managed bool.
        /// </summary>
        [DispId(18), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool ReleaseWaitForKey();
        /// <summary>
        /// Count declares a setter as well as a getter, both dispatched under DispId 10, so
        /// assignments to it are forwarded to the server like any other property.
        /// </summary>
        [DispId(10)]
        int Count { [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(11)]
        string Caption { [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(13)]
        string MessageFolder { [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(15)]
        int PreviewLine { [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// 0x10 is 16, which places AirLine between PreviewLine (15) and Take (17). Likewise
        /// TakeState's 0x13 is 19, directly after ReleaseWaitForKey (18).
        /// </summary>
        [DispId(0x10)]
        int AirLine { [DispId(0x10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(0x13)]
        int TakeState { [DispId(0x13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(0x13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    }

    /// <summary>
    /// DispIds are scoped to each interface. That lets Color be a bool with DispId 1 here while
    /// IPlayListEntryProxy declares an int Color with DispId 10, without conflict.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FNonExtensible), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("08471f5a-c460-49d9-bce9-d738f31977a7")]
    public interface IPaletteEntry
    {
        [DispId(1)]
        bool Color { [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(2)]
        int RGBColor { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(3)]
        int Transparency { [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        /// <summary>
        /// Takes an integer index and returns a dispatch object as plain object, to be cast by the
        /// caller.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Anchor(int idx);
        [DispId(5)]
        int DrawingCase { [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
        [DispId(6)]
        bool CoolColor { [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; }
    }

    /// <summary>
    /// The DispIds run from 0x18 (24) to 0x31 (49). The values 0x28, 0x2a, 0x2d and 0x2e (40, 42,
    /// 45 and 46) are unused here. Calls to any other number fail at the server rather than at
    /// compile time, so new members must copy the server's ids exactly.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FNonExtensible), Guid("ee1e3ac4-98bc-11d4-90d3-00a0c96835c9")]
    public interface INodeProxy
    {
        /// <summary>
        /// p1 crosses as a 16-bit integer and p3 as a double, while p4 is a VARIANT that can carry
        /// any automation value.
        /// </summary>
        [DispId(0x18), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void KeyFrame(short p1, int p2, double p3, [MarshalAs(UnmanagedType.Struct)] object p4);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x19), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object Properties([MarshalAs(UnmanagedType.BStr)] string p1);
        /// <summary>
        /// Both integers are passed by reference, so the server can write values back into the
        /// caller's variables. C# requires those variables to be definitely assigned before the
        /// call.
        /// </summary>
        [DispId(0x1a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Position(ref int p1, ref int p2);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x1b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object Element(int p1);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x1c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object GetChild(int p1);
        /// <summary>
        /// Unlike GetChild, which takes an int, Child takes its argument as a VARIANT. A managed
        /// int is sent as a 32-bit integer VARIANT and a string as a BSTR VARIANT.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x1d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object Child([MarshalAs(UnmanagedType.Struct)] object p1);
        /// <summary>
        /// DispId(30) is written in decimal among hex values. 30 equals 0x1e, which fills the slot
        /// between Child (0x1d) and AddRow (0x1f).
        /// </summary>
        [DispId(30), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object SelectedRow();
        [DispId(0x1f), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object AddRow();
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0x20), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object AnimationState(int p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        [DispId(0x21), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Delete();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x22)]
        void SuppressUpdates(bool p1);
        /// <summary>
        /// The BSTR result is converted into a managed string by the marshaler.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x23)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SurfaceTex(int p1, int p2);
        [DispId(0x24), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int SurfaceUnits(int p1);
        [DispId(0x25), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ApplyTexture(int p1, int p2, [MarshalAs(UnmanagedType.BStr)] string p3);
        [DispId(0x26), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool InTransition([MarshalAs(UnmanagedType.BStr)] string p1);
        [DispId(0x27), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetTransform([MarshalAs(UnmanagedType.BStr)] string p1);
        /// <summary>
        /// MarshalAs Error tags the returned int as an HRESULT-style error code in the type
        /// information. The value still reaches the caller as an ordinary int.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Error)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x29)]
        int Update(int p1, int p2, int p3, [MarshalAs(UnmanagedType.BStr)] string p4);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2b)]
        bool IsInGroup();
        [DispId(0x2c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GroupNode();
        /// <summary>
        /// v is sent as a VARIANT, so the effect parameter's value can be of any automation type.
        /// The int result is tagged as an error code, as with Update.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2f)]
        [return: MarshalAs(UnmanagedType.Error)]
        int SetEffectParam([MarshalAs(UnmanagedType.BStr)] string zEffectName, [MarshalAs(UnmanagedType.BStr)] string zParamName, [MarshalAs(UnmanagedType.Struct)] object v);
        /// <summary>
        /// The returned VARIANT is converted into a managed object. A number comes back boxed, text
        /// as a string, and a COM object as a runtime callable wrapper.
        /// </summary>
        [DispId(0x30), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetEffectParam([MarshalAs(UnmanagedType.BStr)] string zEffectName, [MarshalAs(UnmanagedType.BStr)] string zParamName);
        /// <summary>
        /// A single VARIANT parameter lets one member accept values of different automation types,
        /// for example a string or an int.
        /// </summary>
        [DispId(0x31), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Attribute([MarshalAs(UnmanagedType.Struct)] object name_or_index);
    }

    /// <summary>
    /// Another dispatch-only interface. Its DispIds 1 to 6 are contiguous, and its string arguments
    /// are BSTRs.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FNonExtensible), Guid("d0e364d9-bb07-44e4-aae0-13a4461abb94"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPluginProxy
    {
        [DispId(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Execute([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetObject([MarshalAs(UnmanagedType.BStr)] string p1);
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object PluginControl();
        /// <summary>
        /// A managed array passed as lDispatchIDs is marshaled inside the VARIANT as a SAFEARRAY.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        int CreateTextureSource([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.Struct)] object lDispatchIDs);
        /// <summary>
        /// sNodeNames is a VARIANT as well, so a managed string array reaches the server as a
        /// SAFEARRAY of BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        int InputTextureNames([MarshalAs(UnmanagedType.BStr)] string sourceGUID, [MarshalAs(UnmanagedType.Struct)] object sNodeNames);
        /// <summary>
        /// value is boxed into a VARIANT, so any automation-compatible type can be set under the
        /// given property name.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        int SetTextureSourceProperty([MarshalAs(UnmanagedType.BStr)] string prop, [MarshalAs(UnmanagedType.Struct)] object value);
    }
}
