/*
 * Declares late-bound COM dispatch interfaces through which managed code drives objects of an
 * external component: a selection with cursor and editing commands, plus property proxies for
 * selection ranges, sizes, surfaces, text, transforms and transition conditions. Each interface
 * binds to its COM counterpart by its Guid. Every member call goes through IDispatch::Invoke using
 * the member's DispId, so the ids must match the component; declaration order does not matter. The
 * interfaces keep no state of their own, and each property read or write is a separate round trip
 * to the COM object.
 */
namespace LyricLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Casting a runtime callable wrapper to this interface queries the COM object for this Guid,
    /// and the cast throws InvalidCastException if the object does not expose it.
    /// </summary>
    [ComImport, Guid("7D589087-4C85-11D4-90C9-00A0C96835C9"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface ISelection
    {
        [DispId(1)]
        string Text { get; set; }
        /// <summary>
        /// Both arguments marshal as VARIANTs. A caller may pass null, which is sent as VT_EMPTY,
        /// or a boxed number or string. The component alone decides how each pair is read, and the
        /// same holds for every two-argument command below.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
        void Tab([MarshalAs(UnmanagedType.Struct)] object p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
        void Backspace([MarshalAs(UnmanagedType.Struct)] object p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void End([MarshalAs(UnmanagedType.Struct)] object p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(5)]
        void Home([MarshalAs(UnmanagedType.Struct)] object p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Left([MarshalAs(UnmanagedType.Struct)] object p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(7)]
        void Up([MarshalAs(UnmanagedType.Struct)] object p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
        void Right([MarshalAs(UnmanagedType.Struct)] object p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        [DispId(9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Down([MarshalAs(UnmanagedType.Struct)] object p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        [DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void NewLine([MarshalAs(UnmanagedType.Struct)] object p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(11)]
        void Execute([MarshalAs(UnmanagedType.BStr)] string p1);
        [DispId(12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Toggle([MarshalAs(UnmanagedType.BStr)] string p1, bool p2);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(13)]
        void Delete([MarshalAs(UnmanagedType.Struct)] object p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        [DispId(14), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Escape([MarshalAs(UnmanagedType.Struct)] object p1, [MarshalAs(UnmanagedType.Struct)] object p2);
    }

    /// <summary>
    /// selMin and selMax are separate properties, each set by its own Invoke call, so a range
    /// change takes two calls and is not written as one unit.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("05BD2063-F766-4921-8173-9708376A8AC3"), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface ISelectionProxy
    {
        [DispId(1)]
        int selMin { get; set; }
        [DispId(2)]
        int selMax { get; set; }
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("9C103CAE-86EC-45E3-89EF-9F047AF7AE1B"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISizeProxy
    {
        [DispId(1)]
        int Width { get; set; }
        [DispId(2)]
        int Height { get; set; }
    }

    /// <summary>
    /// The bool properties here travel as VARIANT_BOOL, and the string properties as BSTR.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("8B8348F7-58AE-4F66-834C-2F309D528DA9"), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface ISurfaceProxy
    {
        [DispId(1)]
        string TexturePath { get; set; }
        [DispId(2)]
        int TextureIndex { get; set; }
        [DispId(3)]
        int Color { get; set; }
        [DispId(4)]
        int ColorSpec { get; set; }
        [DispId(5)]
        string Name { get; set; }
        [DispId(6)]
        bool IIUpdateEnable { get; set; }
        [DispId(7)]
        bool ExternalUpdateEnable { get; set; }
        [DispId(8)]
        bool Metadata { get; set; }
        [DispId(9)]
        bool ShowInAltT { get; set; }
        [DispId(10)]
        bool DBLink { get; set; }
    }

    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("E7B8E048-7646-4515-A52C-00CD25F02B86"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITemplateTextProxy
    {
        /// <summary>
        /// The DispIds start at 0x10001, which is 65537, and rise by one per member. ITextProxy
        /// numbers its look-alike members from 1, so an id taken from one interface does not reach
        /// the same member on the other.
        /// </summary>
        [DispId(0x10001)]
        object Font { get; set; }
        /// <summary>
        /// The BSTR returned by the component is copied into a managed string and then freed by the
        /// marshaler, so the caller owns nothing unmanaged.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10002)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string TextNoTrim();
        [DispId(0x10003)]
        string Text { get; set; }
        [DispId(0x10004)]
        string TextNoUpdate { get; set; }
        /// <summary>
        /// The result comes back as an IDispatch pointer wrapped in an object. A caller casts it to
        /// a matching dispatch interface or uses it through dynamic to reach its members.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10005)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CharsFont(int p1);
        [DispId(0x10006), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CharsRect(int p1);
        [DispId(0x10007)]
        object UnicodeText { get; set; }
        [DispId(0x10008)]
        bool IsUnicode { get; set; }
    }

    /// <summary>
    /// The DispIds here do not follow declaration order: TextNoTrim is 2 though it is declared
    /// after ids 3 and 4. Binding is by id, so reordering members is harmless, but renumbering them
    /// is not.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("6A72F6E4-A0FF-4F6F-97D0-27979722FD00"), TypeLibType(TypeLibTypeFlags.FDispatchable), ComImport]
    public interface ITextProxy
    {
        [DispId(1)]
        object Font { get; set; }
        [DispId(3)]
        string Text { get; set; }
        [DispId(4)]
        string TextNoUpdate { get; set; }
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string TextNoTrim();
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CharsFont(int iCharIndex);
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CharsRect(int iCharIndex);
        [DispId(7)]
        object UnicodeText { get; set; }
        [DispId(8)]
        bool IsUnicode { get; set; }
        /// <summary>
        /// CharacterData, id 9, exists only on this interface and has no counterpart on
        /// ITemplateTextProxy.
        /// </summary>
        [DispId(9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CharacterData(int iCharIndex);
    }

    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("2AEC9C60-D0A4-47B6-B3FD-B510E7F8CF0E"), ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface ITransformProxy
    {
        [DispId(1)]
        int XPosition { get; set; }
        [DispId(2)]
        int YPosition { get; set; }
        /// <summary>
        /// KeyFrames is marshaled as a VARIANT, so its shape is set by the component rather than by
        /// this declaration.
        /// </summary>
        [DispId(3)]
        object KeyFrames { get; set; }
        [DispId(4)]
        bool Loop { get; set; }
        [DispId(5)]
        bool HoldLastFrame { get; set; }
        [DispId(6)]
        int InTime { get; set; }
        [DispId(7)]
        int OutTime { get; set; }
    }

    /// <summary>
    /// The four flag properties use SByte, which marshals as VT_I1, a one-byte signed value from
    /// -128 to 127.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("451AE68A-5672-4883-AF12-99655EF7064E"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ITransitionConditionContentProxy
    {
        [DispId(1)]
        int CompareFunctionType { get; set; }
        [DispId(2)]
        int ContentType { get; set; }
        [DispId(3)]
        string Names { get; set; }
        /// <summary>
        /// Content is an untyped VARIANT, and ContentType sits beside it as a plain int. Nothing in
        /// this declaration ties the two together.
        /// </summary>
        [DispId(4)]
        object Content { get; set; }
        [DispId(5)]
        System.SByte CheckScenesInternal { get; set; }
        [DispId(6)]
        System.SByte CheckScenesExternal { get; set; }
        [DispId(7)]
        System.SByte MatchNothing { get; set; }
        [DispId(8)]
        System.SByte MatchAnything { get; set; }
    }
}
