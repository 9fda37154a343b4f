/*
 * Declares a late-bound COM dispatch interface through which managed code reads and writes a scene
 * object's settings and invokes its operations on it. InterfaceType 2 is InterfaceIsIDispatch and
 * TypeLibType 0x1000 is FDispatchable, so every property access and method call becomes an
 * IDispatch::Invoke call carrying the member's DispId. Which operation runs depends only on that
 * number, not on the member's order or name. No member has a managed body: InternalCall with
 * MethodCodeType.Runtime makes the CLR supply stubs that pack arguments into VARIANTs and unpack
 * results. Returned IDispatch objects arrive as runtime callable wrappers that can be called
 * late-bound in turn.
 */
namespace LyricLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>Type library name: LyricLib</summary>
    [ComImport, TypeLibType(0x1000), Guid("52054990-9BBD-11D4-90D3-00A0C96835C9"), InterfaceType((short) 2)]
    public interface ISceneProxy
    {
        /// <summary>
        /// The property and both accessors each carry DispId 1, and the three values must stay
        /// equal when edited. The getter is sent as a property-get and the setter as a property-put
        /// against that one member number.
        /// </summary>
        [DispId(1)]
        int NodeCount
        {
            // The result comes back as a VT_I4 VARIANT, and the runtime unpacks it into the
            // managed int.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
            get;
            // The assigned int is packed as VT_I4 and sent as a property-put; how the scene treats
            // out-of-range counts is decided on the COM side.
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
            set;
        }
        /// <summary>
        /// Object-typed properties carry a raw VARIANT in both directions. The getter may yield a
        /// number, string, array or COM wrapper, so callers should test the runtime type before
        /// casting.
        /// </summary>
        [DispId(2)]
        object Resolution
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
            set;
        }
        /// <summary>
        /// Like Resolution, the value is passed through untyped; assigning a managed object sends
        /// it in whatever VARIANT form the marshaler picks for that object's type.
        /// </summary>
        [DispId(3)]
        object Background
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
            set;
        }
        /// <summary>
        /// Bool properties travel as VARIANT_BOOL, where true is -1 on the COM side. The marshaler
        /// converts both ways, so managed code sees plain true and false.
        /// </summary>
        [DispId(4)]
        bool FullScreen2DText
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
            set;
        }
        [DispId(5)]
        bool EnableGuides
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
            set;
        }
        [DispId(6)]
        bool SafeTitle
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
            set;
        }
        [DispId(7)]
        bool BackgroundVisible
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
            set;
        }
        [DispId(8)]
        bool TwoDFrames
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
            set;
        }
        /// <summary>
        /// The getter can return a COM object wrapper or another VARIANT payload; the declaration
        /// does not narrow it.
        /// </summary>
        [DispId(9)]
        object ActiveObject
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
            set;
        }
        [DispId(10)]
        int StaticObjectCount
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
            set;
        }
        /// <summary>
        /// CurrentFrame and AnimationLength are separate members (DispIds 11 and 12), so setting
        /// one sends nothing to the other from this side. Any coupling between them happens inside
        /// the scene.
        /// </summary>
        [DispId(11)]
        int CurrentFrame
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
            set;
        }
        [DispId(12)]
        int AnimationLength
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
            set;
        }
        [DispId(13)]
        object NativeResolution
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)]
            set;
        }
        [DispId(14)]
        bool IsAnimation
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
            set;
        }
        [DispId(15)]
        bool HasBackground
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(15)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(15)]
            set;
        }
        /// <summary>
        /// From here the DispIds are written in hex: 0x10 is 16, directly after HasBackground's 15.
        /// Only the integer value reaches Invoke, so the notation does not matter.
        /// </summary>
        [DispId(0x10)]
        int Message
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)]
            set;
        }
        [DispId(0x11)]
        int EventCount
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)]
            set;
        }
        /// <summary>
        /// FrameBuffer is exchanged as an untyped VARIANT. If the scene hands back an array, it is
        /// unpacked from a SAFEARRAY into a managed Array.
        /// </summary>
        [DispId(0x12)]
        object FrameBuffer
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12)]
            set;
        }
        /// <summary>
        /// 0x13 is 19; the next member writes its number in decimal instead.
        /// </summary>
        [DispId(0x13)]
        int Index
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x13)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x13)]
            set;
        }
        /// <summary>
        /// DispId(20) equals 0x14, so numbering runs on without a gap from Index (0x13) to Filename
        /// (0x15).
        /// </summary>
        [DispId(20)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(20)]
            set;
        }
        /// <summary>
        /// String properties travel as BSTRs. The marshaler allocates the BSTR for a set and frees
        /// the returned one after copying it into a managed string.
        /// </summary>
        [DispId(0x15)]
        string Filename
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x15)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x15)]
            set;
        }
        [DispId(0x16)]
        string Description
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x16)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x16)]
            set;
        }
        [DispId(0x17)]
        string SceneID
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x17)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x17)]
            set;
        }
        [DispId(0x18)]
        bool Persistent
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x18)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x18)]
            set;
        }
        [DispId(0x19)]
        int Priority
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x19)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x19)]
            set;
        }
        /// <summary>
        /// ActiveTransition (0x1a, an object) and ActiveTransitionName (0x52, a string) are
        /// distinct dispatch members. Writing one sends nothing to the other from this side.
        /// </summary>
        [DispId(0x1a)]
        object ActiveTransition
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1a)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1a)]
            set;
        }
        /// <summary>
        /// DispId 0x47 is 71. The property numbers resume after the method block 0x1b to 0x46,
        /// showing that DispIds here are neither contiguous nor grouped by member kind.
        /// </summary>
        [DispId(0x47)]
        bool Animating
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x47)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x47)]
            set;
        }
        /// <summary>
        /// 0x4a is 74; 0x49 is not bound to any member of this interface.
        /// </summary>
        [DispId(0x4a)]
        bool InTransfer
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4a)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x4a)]
            set;
        }
        /// <summary>
        /// DispId(80) equals 0x50, continuing from InTransfer at 0x4a after the methods numbered
        /// 0x4b to 0x4f.
        /// </summary>
        [DispId(80)]
        bool SuppressUpdates
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(80)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(80)]
            set;
        }
        /// <summary>
        /// The state is exchanged as a plain 32-bit integer. Its values are defined by the scene,
        /// not by this interface.
        /// </summary>
        [DispId(0x51)]
        int TakeState
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x51)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x51)]
            set;
        }
        [DispId(0x52)]
        string ActiveTransitionName
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x52)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x52)]
            set;
        }
        [DispId(0x53)]
        bool HasFocus
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x53)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x53)]
            set;
        }
        /// <summary>
        /// The value is exchanged as a VARIANT. When it holds a COM object, the getter returns a
        /// wrapper that can itself be driven late-bound.
        /// </summary>
        [DispId(0x57)]
        object RulesManager
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x57)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x57)]
            set;
        }
        /// <summary>
        /// The four holder-name strings (0x58 to 0x5b) are paired by name with the Get*Holder
        /// methods at 0x5c to 0x5f. Those methods return objects rather than names, through
        /// separate DispIds.
        /// </summary>
        [DispId(0x58)]
        string EffectInHolderName
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x58)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x58)]
            set;
        }
        [DispId(0x59)]
        string EffectOutHolderName
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x59)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x59)]
            set;
        }
        /// <summary>
        /// DispId(90) equals 0x5a, between EffectOutHolderName at 0x59 and UpdateOutHolderName at
        /// 0x5b.
        /// </summary>
        [DispId(90)]
        string UpdateInHolderName
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(90)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(90)]
            set;
        }
        [DispId(0x5b)]
        string UpdateOutHolderName
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x5b)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x5b)]
            set;
        }

        /// <summary>
        /// Methods start at 0x1b (27), right after ActiveTransition's 0x1a. Both arguments are
        /// VARIANTs, so any managed value is accepted and converted by type: for example, an int
        /// goes as VT_I4 and a string as VT_BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x1b)]
        void Select([MarshalAs(UnmanagedType.Struct)] object p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        /// <summary>
        /// A short travels as VT_I2. C# callers passing an int variable need an explicit cast to
        /// short.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x1c)]
        void InsertObject(short p1);
        /// <summary>
        /// Both arguments are 16-bit; their allowed values are defined by the scene.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x1d)]
        void Play(short iPlayTarget, short iPlayBlock);
        /// <summary>
        /// DispId(30) equals 0x1e, between Play at 0x1d and ImportFile at 0x1f.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(30)]
        void Erase(short iEraseOption);
        /// <summary>
        /// The file name is sent as a BSTR; the short selects the file type as a VT_I2.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x1f)]
        void ImportFile(short iFileType, [MarshalAs(UnmanagedType.BStr)] string bFileName);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x20)]
        void Refresh();
        /// <summary>
        /// The VARIANT_BOOL result is converted to a managed bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x21)]
        bool Exists([MarshalAs(UnmanagedType.BStr)] string bObjectName);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x22)]
        bool SwapPriority([MarshalAs(UnmanagedType.BStr)] string bObjectName1, [MarshalAs(UnmanagedType.BStr)] string bObjectName2);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x23)]
        void UpdateDBLinkFields();
        /// <summary>
        /// The returned BSTR is copied into a managed string, and the marshaler frees the unmanaged
        /// copy.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x24)]
        string CustomPrimitive([MarshalAs(UnmanagedType.BStr)] string p1);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x25)]
        bool IsOnOutput();
        /// <summary>
        /// The IDispatch result is wrapped in a runtime callable wrapper typed as object. Callers
        /// reach its members late-bound or cast it to another COM interface it supports.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x26)]
        object TransitionByName([MarshalAs(UnmanagedType.BStr)] string p1);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x27)]
        bool ActivateEvent([MarshalAs(UnmanagedType.BStr)] string p1);
        /// <summary>
        /// DispId(40) equals 0x28. Node takes an int index, while Nodes at 0x41 returns the whole
        /// set as a VARIANT and NodeCount at 1 reports a count; all three are independent dispatch
        /// members.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(40)]
        object Node(int p1);
        /// <summary>
        /// The argument is marshaled as an IDispatch pointer, so it must be a COM-visible object or
        /// a COM wrapper, not an arbitrary managed value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x29)]
        void ExportHTML([MarshalAs(UnmanagedType.IDispatch)] object p1);
        /// <summary>
        /// Looks up by a BSTR argument and returns an IDispatch wrapper.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x2a)]
        object Properties([MarshalAs(UnmanagedType.BStr)] string p1);
        /// <summary>
        /// Takes no arguments and returns nothing; its effect is entirely on the COM side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x2b)]
        void RestoreCanvas();
        /// <summary>
        /// Returns a 32-bit integer from the scene. Its relation to StaticObjectCount (DispId 10)
        /// or to the ints taken by EditStaticObject and DeleteStaticObject is not fixed by this
        /// declaration.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x2c)]
        int AddStaticObject([MarshalAs(UnmanagedType.BStr)] string p1);
        /// <summary>
        /// Both arguments are plain 32-bit integers sent as VT_I4.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x2d)]
        void EditStaticObject(int p1, int p2);
        /// <summary>
        /// Returns a 32-bit integer whose meaning the scene defines.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x2e)]
        int DeleteStaticObject(int p1);
        /// <summary>
        /// The bool travels as VARIANT_BOOL, and the result comes back as an IDispatch wrapper.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x2f)]
        object StaticObject(int p1, bool p2);
        /// <summary>
        /// Takes an int and returns an IDispatch wrapper; GetTemplate at 0x31 and Template at 0x42
        /// reach templates through a string and a VARIANT argument instead.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x30)]
        object SelectedTemplate(int iTemplateNumber);
        /// <summary>
        /// The name is sent as a BSTR.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x31)]
        object GetTemplate([MarshalAs(UnmanagedType.BStr)] string bTemplateName);
        /// <summary>
        /// DispId(50) equals 0x32. All three arguments are BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(50)]
        void ProxyBasedPrimitive([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.BStr)] string p2, [MarshalAs(UnmanagedType.BStr)] string p3);
        /// <summary>
        /// The result is an untyped VARIANT. Because StreamToNodes also takes a VARIANT, the
        /// returned object can be passed to it unchanged, without conversion.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x33)]
        object NodesToStream();
        /// <summary>
        /// Accepts any VARIANT-convertible value, such as the object NodesToStream returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x34)]
        void StreamToNodes([MarshalAs(UnmanagedType.Struct)] object p1);
        /// <summary>
        /// Sends the group name as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x35)]
        void Group([MarshalAs(UnmanagedType.BStr)] string bGroupName);
        /// <summary>
        /// All three names are BSTRs; the scene reports the outcome as a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x36)]
        bool AddFlipbook([MarshalAs(UnmanagedType.BStr)] string bFirstFile, [MarshalAs(UnmanagedType.BStr)] string bLastFile, [MarshalAs(UnmanagedType.BStr)] string bObjectName);
        /// <summary>
        /// Both arguments are BSTRs; the result is a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x37)]
        bool AddClip([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.BStr)] string p2);
        /// <summary>
        /// Looks up by a BSTR argument and returns an IDispatch wrapper.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x38)]
        object ElementFromGUID([MarshalAs(UnmanagedType.BStr)] string p1);
        /// <summary>
        /// Mixes a VT_I4, a VT_I2 and an untyped VARIANT in one call, so the second argument needs
        /// a short in C#.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x39)]
        bool AddPause(int p1, short p2, [MarshalAs(UnmanagedType.Struct)] object p3);
        /// <summary>
        /// Copy and Paste take no arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x3a)]
        void Copy();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x3b)]
        void Paste();
        /// <summary>
        /// DispId(60) equals 0x3c. A managed array passed as the pixel data is marshaled into the
        /// VARIANT as a SAFEARRAY of the element type. The last parameter is Optional: if omitted
        /// it becomes Type.Missing, sent as VT_ERROR with DISP_E_PARAMNOTFOUND, which dispatch
        /// servers read as an absent argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(60)]
        void SetBackgroundRGBA(int iWidth, int iHeight, [MarshalAs(UnmanagedType.BStr)] string bFormat, [MarshalAs(UnmanagedType.Struct)] object varPixelData, [Optional, MarshalAs(UnmanagedType.Struct)] object bStaticBackground);
        /// <summary>
        /// AddTransition and Transition share a signature (BSTR name plus VARIANT, returning
        /// IDispatch) but are different DispIds, 0x3d and 0x3e.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x3d)]
        object AddTransition([MarshalAs(UnmanagedType.BStr)] string pTransitionName, [MarshalAs(UnmanagedType.Struct)] object p2);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x3e)]
        object Transition([MarshalAs(UnmanagedType.BStr)] string pTransitionName, [MarshalAs(UnmanagedType.Struct)] object p2);
        /// <summary>
        /// The result is an untyped VARIANT; if it holds a SAFEARRAY, managed code receives an
        /// Array.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x3f)]
        object Transitions();
        /// <summary>
        /// Sends the name as a BSTR and returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x40)]
        void DeleteTransition([MarshalAs(UnmanagedType.BStr)] string p1);
        /// <summary>
        /// Returns an untyped VARIANT, like Transitions at 0x3f.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x41)]
        object Nodes();
        /// <summary>
        /// Accepts any VARIANT-convertible argument, so the same method can be called with, for
        /// example, an int or a string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x42)]
        object Template([MarshalAs(UnmanagedType.Struct)] object p1);
        /// <summary>
        /// ToCanvas, IsPaused and ReleasePause take no arguments. IsPaused returns a VARIANT_BOOL
        /// converted to bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x43)]
        void ToCanvas();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x44)]
        bool IsPaused();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x45)]
        void ReleasePause();
        /// <summary>
        /// DispId(70) equals 0x46, the last number before Animating at 0x47. All three arguments
        /// are VT_I4.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(70)]
        bool AddLoop(int p1, int p2, int p3);
        /// <summary>
        /// Looks up by a BSTR argument and returns an IDispatch wrapper. 0x48 sits among the
        /// property DispIds 0x47 and 0x4a.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x48)]
        object Element([MarshalAs(UnmanagedType.BStr)] string p1);
        /// <summary>
        /// The sbyte result corresponds to a VT_I1 value. Both effect arguments are untyped
        /// VARIANTs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x4b)]
        sbyte SetEffects([MarshalAs(UnmanagedType.Struct)] object varEffectIn, [MarshalAs(UnmanagedType.Struct)] object varEffectOut);
        /// <summary>
        /// A managed string array passed here is marshaled as a SAFEARRAY of BSTR inside the
        /// VARIANT. The int result is the scene's.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x4c)]
        int ActivateTransitions([MarshalAs(UnmanagedType.Struct)] object sTransitions);
        /// <summary>
        /// The options argument is Optional: C# callers may omit it, which sends Type.Missing as an
        /// absent argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x4d)]
        sbyte ExportNodes([MarshalAs(UnmanagedType.BStr)] string zFilename, [Optional, MarshalAs(UnmanagedType.Struct)] object varOptions);
        /// <summary>
        /// The second argument is a 32-bit integer, not a bool, so callers pass a number, and it
        /// travels as VT_I4.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x4e)]
        void Ungroup([MarshalAs(UnmanagedType.Struct)] object varNode, int bErase);
        /// <summary>
        /// The node names go as one VARIANT, for example a string[] marshaled as a SAFEARRAY of
        /// BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x4f)]
        int GroupByNames([MarshalAs(UnmanagedType.BStr)] string groupName, [MarshalAs(UnmanagedType.Struct)] object sNodeNames);
        /// <summary>
        /// Like ExportNodes, it takes a BSTR file name and an optional VARIANT and returns a VT_I1
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x54)]
        sbyte SaveKeyframeFile([MarshalAs(UnmanagedType.BStr)] string zFilename, [Optional, MarshalAs(UnmanagedType.Struct)] object varOptions);
        /// <summary>
        /// Both parameters are Optional, so a C# call with no arguments sends two Type.Missing
        /// values.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x55)]
        sbyte CopyTimeline([Optional, MarshalAs(UnmanagedType.Struct)] object varNode, [Optional, MarshalAs(UnmanagedType.Struct)] object varTrans);
        /// <summary>
        /// Both arguments are plain VT_I4 integers; their values are defined by the scene.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x56)]
        sbyte PasteTimeline(int TimelineOffset, int Options);
        /// <summary>
        /// Returns the effect-in holder as an IDispatch wrapper. EffectInHolderName at 0x58 is a
        /// separate string member.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x5c)]
        object GetEffectInHolder();
        /// <summary>
        /// Returns an IDispatch wrapper through DispId 0x5d, separate from EffectOutHolderName at
        /// 0x59.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x5d)]
        object GetEffectOutHolder();
        /// <summary>
        /// Returns an IDispatch wrapper through DispId 0x5e, separate from UpdateInHolderName at
        /// 0x5a.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x5e)]
        object GetUpdateInHolder();
        /// <summary>
        /// 0x5f (95) is the highest DispId in the interface. The result is an IDispatch wrapper,
        /// separate from the UpdateOutHolderName string at 0x5b.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig, MethodCodeType=MethodCodeType.Runtime), DispId(0x5f)]
        object GetUpdateOutHolder();
    }
}
