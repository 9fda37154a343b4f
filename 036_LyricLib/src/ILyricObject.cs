/*
 * Gives managed code late-bound access to a COM automation object through a dispatch-only
 * interface. The runtime supplies every member body, and each call becomes an IDispatch::Invoke
 * carrying the member's DispId; a property's get and set share one DispId and are told apart by
 * the invoke kind. No state lives on the managed side: all of it is held by the COM object behind
 * the runtime callable wrapper, and each call blocks the calling thread until Invoke returns.
 * Binding is by DispId rather than by vtable slot, so declaration order does not matter, but every
 * DispId must match the server's. DispIds 1 through 126 are each used exactly once here.
 */
namespace LyricLib {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport marks the interface as defined by COM, so no managed class implements it. The Guid
    /// is the interface identifier the runtime associates with this declaration, so changing it
    /// detaches the declaration from the server's interface. InterfaceIsIDispatch and FDispatchable
    /// make every member go through IDispatch rather than a vtable layout, which is why the
    /// DispIds, not the member positions, must match the server.
    /// </summary>
    [ComImport()]
    [Guid("5CCBB3A3-2A7D-11D4-90C6-00A0C96835C9")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface ILyricObject {
        
        /// <summary>
        /// String property on DispId 1; get and set both carry DispId 1, and the runtime issues a
        /// property-get or property-put invoke accordingly. With no MarshalAs, the string crosses
        /// as a BSTR, the default for dispatch calls, and a null string is sent as a null BSTR.
        /// </summary>
        [DispId(1)]
        string Status {
            // InternalCall with MethodCodeType.Runtime means the accessor has no managed body: the
            // interop layer supplies the call stub. The same pair of attributes appears on every
            // accessor and method below, and removing it would make the declaration something a
            // managed class is expected to implement.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(1)]
            set;
        }
        
        /// <summary>
        /// Typed object, so the value travels as a VARIANT. On get, the runtime converts by variant
        /// type: VT_BSTR becomes string, VT_I4 becomes int, VT_DISPATCH becomes a COM wrapper and
        /// VT_EMPTY becomes null. On set, the managed value's runtime type picks the variant type,
        /// so assigning 5 sends VT_I4 and assigning "5" sends VT_BSTR.
        /// </summary>
        [DispId(2)]
        object ActiveCanvas {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(2)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(2)]
            set;
        }
        
        /// <summary>
        /// Same VARIANT-backed pattern as ActiveCanvas. DispId 24 sits between the method DispIds
        /// 23 and 26, so properties and methods draw from one shared numbering, and a new member
        /// must take a number the server actually assigns to it.
        /// </summary>
        [DispId(24)]
        object Browsers {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(24)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(24)]
            set;
        }
        
        /// <summary>
        /// BSTR-backed string property on DispId 25, read and written like Status; changing what
        /// the server holds requires assigning through the setter.
        /// </summary>
        [DispId(25)]
        string FontBrowser {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(25)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(25)]
            set;
        }
        
        /// <summary>
        /// VARIANT-backed property on DispId 31; the managed type of the value read depends
        /// entirely on the variant type the server returns, so callers should test the type before
        /// casting.
        /// </summary>
        [DispId(31)]
        object License {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(31)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(31)]
            set;
        }
        
        /// <summary>
        /// Int property, sent and received as VT_I4, a signed 32-bit value ranging from -2147483648
        /// to 2147483647.
        /// </summary>
        [DispId(34)]
        int Message {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(34)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(34)]
            set;
        }
        
        /// <summary>
        /// BSTR-backed string property on DispId 35; an empty string and null are different values
        /// on the wire, a zero-length BSTR versus a null BSTR.
        /// </summary>
        [DispId(35)]
        string MessagePath {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(35)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(35)]
            set;
        }
        
        /// <summary>
        /// String property on DispId 42; any internal layout of the text, such as separators, is
        /// defined by the server and is not checked here.
        /// </summary>
        [DispId(42)]
        string FontNames {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(42)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(42)]
            set;
        }
        
        /// <summary>
        /// VARIANT-backed property on DispId 43; a returned VT_DISPATCH arrives as a COM wrapper
        /// object, usable through dynamic or a cast to another ComImport interface.
        /// </summary>
        [DispId(43)]
        object FontBar {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(43)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(43)]
            set;
        }
        
        /// <summary>
        /// VARIANT-backed property on DispId 44, following the same conversion rules as
        /// ActiveCanvas.
        /// </summary>
        [DispId(44)]
        object Palettes {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(44)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(44)]
            set;
        }
        
        /// <summary>
        /// Int property on DispId 48, carried as VT_I4.
        /// </summary>
        [DispId(48)]
        int NamespaceCount {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(48)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(48)]
            set;
        }
        
        /// <summary>
        /// Int property on DispId 56, carried as VT_I4; any valid range is enforced by the server,
        /// not by this declaration.
        /// </summary>
        [DispId(56)]
        int ActiveFrameBuffer {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(56)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(56)]
            set;
        }
        
        /// <summary>
        /// Int property on DispId 57, carried as VT_I4.
        /// </summary>
        [DispId(57)]
        int FrameBuffers {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(57)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(57)]
            set;
        }
        
        /// <summary>
        /// Despite the verb-like name, this is a readable and writable int property, not a method:
        /// call sites read and assign it, as in obj.SetPropertyManager = 5, which issues a
        /// property-put on DispId 60.
        /// </summary>
        [DispId(60)]
        int SetPropertyManager {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(60)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(60)]
            set;
        }
        
        /// <summary>
        /// Bool property carried as VARIANT_BOOL, where true is -1 (0xFFFF) and false is 0. The
        /// marshaler converts in both directions, so managed code sees only true and false.
        /// </summary>
        [DispId(65)]
        bool PlayListPlaying {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(65)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(65)]
            set;
        }
        
        /// <summary>
        /// Bool property on DispId 68, converted to and from VARIANT_BOOL like PlayListPlaying.
        /// </summary>
        [DispId(68)]
        bool FileSaveAddsToBrowser {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(68)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(68)]
            set;
        }
        
        /// <summary>
        /// Int property on DispId 69. A value with the top bit set reads as negative, for example
        /// 0x80000001 reads as -2147483647, so bit tests should use masks rather than comparisons
        /// with zero.
        /// </summary>
        [DispId(69)]
        int LicenseMask {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(69)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(69)]
            set;
        }
        
        /// <summary>
        /// Typed as string rather than System.Guid, so no format is checked on the managed side of
        /// the call; parsing the text into a Guid is left to the caller.
        /// </summary>
        [DispId(70)]
        string MessageGUID {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(70)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(70)]
            set;
        }
        
        /// <summary>
        /// Bool property on DispId 75, carried as VARIANT_BOOL.
        /// </summary>
        [DispId(75)]
        bool AdvancedMode {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(75)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(75)]
            set;
        }
        
        /// <summary>
        /// Int property on DispId 77, carried as VT_I4.
        /// </summary>
        [DispId(77)]
        int StartUpStatus {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(77)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(77)]
            set;
        }
        
        /// <summary>
        /// VARIANT-backed property on DispId 79; a VT_EMPTY result arrives as null.
        /// </summary>
        [DispId(79)]
        object LastCGRead {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(79)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(79)]
            set;
        }
        
        /// <summary>
        /// Bool property on DispId 80, carried as VARIANT_BOOL and independent of AdvancedMode at
        /// the interface level, since each has its own DispId.
        /// </summary>
        [DispId(80)]
        bool AdvancedModeSave {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(80)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(80)]
            set;
        }
        
        /// <summary>
        /// Int property on DispId 81, so the value crossing the boundary is always a 32-bit VT_I4.
        /// </summary>
        [DispId(81)]
        int ClientHWND {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(81)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(81)]
            set;
        }
        
        /// <summary>
        /// Float property carried as VT_R4, single precision, so a value such as 29.97 is stored as
        /// the nearest single, about 29.9699993, and exact equality checks on it can fail.
        /// </summary>
        [DispId(82)]
        float FrameRate {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(82)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(82)]
            set;
        }
        
        /// <summary>
        /// VARIANT-backed property on DispId 86; a returned object reference arrives as a COM
        /// wrapper.
        /// </summary>
        [DispId(86)]
        object Preferences {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(86)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(86)]
            set;
        }
        
        /// <summary>
        /// Bool property on DispId 93, carried as VARIANT_BOOL.
        /// </summary>
        [DispId(93)]
        bool RTLMode {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(93)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(93)]
            set;
        }
        
        /// <summary>
        /// Bool property on DispId 98, carried as VARIANT_BOOL.
        /// </summary>
        [DispId(98)]
        bool LoggingMode {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(98)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(98)]
            set;
        }
        
        /// <summary>
        /// Bool property on DispId 107; it begins a run of consecutive bool properties, 107 through
        /// 111, each with its own DispId.
        /// </summary>
        [DispId(107)]
        bool UnicodeOnly {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(107)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(107)]
            set;
        }
        
        /// <summary>
        /// Bool property on DispId 108, carried as VARIANT_BOOL.
        /// </summary>
        [DispId(108)]
        bool ComplexScripting {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(108)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(108)]
            set;
        }
        
        /// <summary>
        /// Bool property on DispId 109, carried as VARIANT_BOOL.
        /// </summary>
        [DispId(109)]
        bool DigitSubstitution {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(109)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(109)]
            set;
        }
        
        /// <summary>
        /// Bool property on DispId 110, carried as VARIANT_BOOL.
        /// </summary>
        [DispId(110)]
        bool SupportEmbeddedCommands {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(110)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(110)]
            set;
        }
        
        /// <summary>
        /// Bool property on DispId 111; it is a writable property, not a method, so assigning it
        /// issues a property-put rather than an action call.
        /// </summary>
        [DispId(111)]
        bool MessageReset {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(111)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(111)]
            set;
        }
        
        /// <summary>
        /// String property on DispId 113, carried as BSTR.
        /// </summary>
        [DispId(113)]
        string MessageBrowser {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(113)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(113)]
            set;
        }
        
        /// <summary>
        /// Bool property on DispId 123, carried as VARIANT_BOOL.
        /// </summary>
        [DispId(123)]
        bool UseAlphanumericMessaging {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(123)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(123)]
            set;
        }
        
        /// <summary>
        /// VARIANT-backed property on DispId 124, read and written with the same conversion rules
        /// as ActiveCanvas.
        /// </summary>
        [DispId(124)]
        object AlphanumericMessage {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(124)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(124)]
            set;
        }
        
        /// <summary>
        /// p1 is a short, sent as VT_I2, so only -32768 to 32767 fit. Casting 40000 to short wraps
        /// it to -25536 (40000 minus 65536) before the call is made.
        /// </summary>
        [DispId(3)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void Wait(short p1);
        
        /// <summary>
        /// p1 is a required BSTR. p2 is optional: when omitted, C# passes Type.Missing, which the
        /// marshaler sends as VT_ERROR with DISP_E_PARAMNOTFOUND, the dispatch convention for an
        /// absent argument. Passing null instead sends VT_EMPTY, which is a present but empty
        /// argument.
        /// </summary>
        [DispId(4)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void Open([MarshalAs(UnmanagedType.BStr)] string p1, [Optional()] [MarshalAs(UnmanagedType.Struct)] object p2);
        
        /// <summary>
        /// Returns a BSTR converted to a managed string, and a null BSTR arrives as null.
        /// pFileFilter is a required VARIANT, while pOptions may be omitted and is then sent as a
        /// missing-argument marker.
        /// </summary>
        [DispId(5)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string FileSelect([MarshalAs(UnmanagedType.Struct)] object pFileFilter, [Optional()] [MarshalAs(UnmanagedType.Struct)] object pOptions);
        
        /// <summary>
        /// Takes no arguments and returns nothing, so the invoke carries only DispId 6.
        /// </summary>
        [DispId(6)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void Record();
        
        /// <summary>
        /// Both arguments are optional, so Read() sends two missing-argument markers. To pass only
        /// pbAppend, use the named argument pbAppend: value; pMessageSpec is then still sent as
        /// missing, because dispatch arguments stay positional.
        /// </summary>
        [DispId(7)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void Read([Optional()] [MarshalAs(UnmanagedType.Struct)] object pMessageSpec, [Optional()] [MarshalAs(UnmanagedType.Struct)] object pbAppend);
        
        /// <summary>
        /// Argument-free call on DispId 8.
        /// </summary>
        [DispId(8)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ReadNext();
        
        /// <summary>
        /// Argument-free call on DispId 9.
        /// </summary>
        [DispId(9)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ReadPrev();
        
        /// <summary>
        /// Takes one BSTR; FontKey and ColorKey share this shape but bind to different DispIds, 10
        /// and 11.
        /// </summary>
        [DispId(10)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void FontKey([MarshalAs(UnmanagedType.BStr)] string p1);
        
        /// <summary>
        /// Takes one BSTR on DispId 11.
        /// </summary>
        [DispId(11)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ColorKey([MarshalAs(UnmanagedType.BStr)] string p1);
        
        /// <summary>
        /// The bool result is converted from the server's VARIANT_BOOL.
        /// </summary>
        [DispId(12)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool ActivateFrame([MarshalAs(UnmanagedType.BStr)] string p1);
        
        /// <summary>
        /// Argument-free call on DispId 13.
        /// </summary>
        [DispId(13)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void AltRecord();
        
        /// <summary>
        /// Both VARIANT arguments are required, with no Optional attribute, so callers must supply
        /// two values; a null sends VT_EMPTY. The result is a bool converted from VARIANT_BOOL.
        /// </summary>
        [DispId(14)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool CtrlRecord([MarshalAs(UnmanagedType.Struct)] object p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        
        /// <summary>
        /// Returns a plain VT_I4 integer. Any meaning of specific values comes from the server, and
        /// a nonzero result does not raise an exception by itself.
        /// </summary>
        [DispId(15)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int IICommand([MarshalAs(UnmanagedType.BStr)] string bCommand);
        
        /// <summary>
        /// Takes the text as a BSTR and hands back a VT_I4 integer.
        /// </summary>
        [DispId(16)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int ExecuteMacro([MarshalAs(UnmanagedType.BStr)] string bMacroScript);
        
        /// <summary>
        /// Argument-free call on DispId 17 that returns an int.
        /// </summary>
        [DispId(17)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int ExecuteEmbeddedMacro();
        
        /// <summary>
        /// All three parameters are strings, so swapping two arguments still compiles and silently
        /// sends them to the wrong dispatch positions.
        /// </summary>
        [DispId(18)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int RegisterMenuItem([MarshalAs(UnmanagedType.BStr)] string bMenuText, [MarshalAs(UnmanagedType.BStr)] string bInsertAt, [MarshalAs(UnmanagedType.BStr)] string bHandlerFn);
        
        /// <summary>
        /// Single-BSTR registration call on DispId 19 that returns an int.
        /// </summary>
        [DispId(19)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int RegisterObject([MarshalAs(UnmanagedType.BStr)] string bObjName);
        
        /// <summary>
        /// Parameters are BSTR, int and BSTR in that order; the middle int crosses as VT_I4.
        /// </summary>
        [DispId(20)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int RegisterObjectEventHandler([MarshalAs(UnmanagedType.BStr)] string p1, int p2, [MarshalAs(UnmanagedType.BStr)] string p3);
        
        /// <summary>
        /// Six positional arguments: BSTR, BSTR, int, BSTR, VARIANT and BSTR. ObjTypes accepts any
        /// value, and an array such as string[] is sent as a SAFEARRAY of BSTR inside the VARIANT.
        /// </summary>
        [DispId(21)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int RegisterObjectProperty([MarshalAs(UnmanagedType.BStr)] string bNS, [MarshalAs(UnmanagedType.BStr)] string bPropName, int iPropType, [MarshalAs(UnmanagedType.BStr)] string bDefault, [MarshalAs(UnmanagedType.Struct)] object ObjTypes, [MarshalAs(UnmanagedType.BStr)] string bSpecifics);
        
        /// <summary>
        /// Shares the leading bNS string and the trailing ObjTypes VARIANT shape with
        /// RegisterObjectProperty, but has no int or default argument.
        /// </summary>
        [DispId(22)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int RegisterObjectPropertyEditor([MarshalAs(UnmanagedType.BStr)] string bNS, [MarshalAs(UnmanagedType.BStr)] string bProgID, [MarshalAs(UnmanagedType.Struct)] object ObjTypes);
        
        /// <summary>
        /// Argument-free void call on DispId 23.
        /// </summary>
        [DispId(23)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void UnregisterAll();
        
        /// <summary>
        /// Takes one BSTR and returns nothing.
        /// </summary>
        [DispId(26)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void SaveAs([MarshalAs(UnmanagedType.BStr)] string p1);
        
        /// <summary>
        /// Takes one BSTR and returns nothing.
        /// </summary>
        [DispId(27)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ShowInBrowser([MarshalAs(UnmanagedType.BStr)] string p1);
        
        /// <summary>
        /// Returns an IDispatch pointer wrapped as a COM object, or null for a null pointer. Its
        /// members are reached through dynamic or a cast to another ComImport interface.
        /// </summary>
        [DispId(28)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Image();
        
        /// <summary>
        /// Takes one required VARIANT and returns an IDispatch wrapper or null.
        /// </summary>
        [DispId(29)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Plugins([MarshalAs(UnmanagedType.Struct)] object p1);
        
        /// <summary>
        /// Takes one required VARIANT and returns nothing.
        /// </summary>
        [DispId(30)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void DrawList([MarshalAs(UnmanagedType.Struct)] object p1);
        
        /// <summary>
        /// Takes a BSTR key and returns an IDispatch wrapper or null.
        /// </summary>
        [DispId(32)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CustomProperties([MarshalAs(UnmanagedType.BStr)] string p1);
        
        /// <summary>
        /// The capitalised name is legal because C# keywords are case-sensitive. The int argument
        /// crosses as VT_I4, and the result is an IDispatch wrapper or null.
        /// </summary>
        [DispId(33)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Namespace(int p1);
        
        /// <summary>
        /// Int in, int out, both carried as VT_I4.
        /// </summary>
        [DispId(36)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int MessageType(int p1);
        
        /// <summary>
        /// Three BSTR parameters, so argument order is checked only by position, not by type.
        /// </summary>
        [DispId(37)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void RegisterLEIFlet([MarshalAs(UnmanagedType.BStr)] string bKey, [MarshalAs(UnmanagedType.BStr)] string bVendorID, [MarshalAs(UnmanagedType.BStr)] string bTitle);
        
        /// <summary>
        /// BSTR in, IDispatch wrapper or null out.
        /// </summary>
        [DispId(38)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object OpenPlaylist([MarshalAs(UnmanagedType.BStr)] string p1);
        
        /// <summary>
        /// Declared as a method, not a property, so callers write ActivePlaylist() with
        /// parentheses, and the invoke is a method call on DispId 39.
        /// </summary>
        [DispId(39)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ActivePlaylist();
        
        /// <summary>
        /// Argument-free method on DispId 40 that returns an IDispatch wrapper or null.
        /// </summary>
        [DispId(40)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreatePlaylist();
        
        /// <summary>
        /// Two BSTRs and a required VARIANT; the result is an IDispatch wrapper or null.
        /// </summary>
        [DispId(41)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateCustomPlaylist([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.BStr)] string p2, [MarshalAs(UnmanagedType.Struct)] object p3);
        
        /// <summary>
        /// Both arguments are required. The bool result is converted from VARIANT_BOOL.
        /// </summary>
        [DispId(45)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool ReadInfinit([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        
        /// <summary>
        /// Returns an IDispatch object rather than a string, so any readable text has to be taken
        /// from that object's own members.
        /// </summary>
        [DispId(46)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Version();
        
        /// <summary>
        /// Takes one BSTR and returns nothing.
        /// </summary>
        [DispId(47)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void CloseWindow([MarshalAs(UnmanagedType.BStr)] string p1);
        
        /// <summary>
        /// Ten positional arguments: a BSTR, eight ints and a BSTR. Because p2 to p9 share one
        /// type, a transposed pair such as p4 and p5 compiles and is silently accepted, so call
        /// sites should name or comment each value.
        /// </summary>
        [DispId(49)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int MDIFrame([MarshalAs(UnmanagedType.BStr)] string p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, int p9, [MarshalAs(UnmanagedType.BStr)] string p10);
        
        /// <summary>
        /// Int in, IDispatch wrapper or null out.
        /// </summary>
        [DispId(50)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object MDIFrameControl(int p1);
        
        /// <summary>
        /// Two BSTRs followed by two required VARIANTs, returning a bool converted from
        /// VARIANT_BOOL.
        /// </summary>
        [DispId(51)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool SaveSerialized([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.BStr)] string p2, [MarshalAs(UnmanagedType.Struct)] object p3, [MarshalAs(UnmanagedType.Struct)] object p4);
        
        /// <summary>
        /// p3 is passed by reference as VT_BYREF|VT_VARIANT: the caller's current value is sent in,
        /// and whatever the server writes back replaces it after the call. The argument must
        /// therefore be a variable, written as ref x. Its other parameters mirror SaveSerialized.
        /// </summary>
        [DispId(52)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool GetSerialized([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.BStr)] string p2, [MarshalAs(UnmanagedType.Struct)] ref object p3, [MarshalAs(UnmanagedType.Struct)] object p4);
        
        /// <summary>
        /// Takes the same two leading BSTRs as SaveSerialized and GetSerialized and returns a VT_I4
        /// integer rather than a bool.
        /// </summary>
        [DispId(53)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int HasSerialized([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.BStr)] string p2);
        
        /// <summary>
        /// The result is a VARIANT converted by variant type, so the caller may receive a string, a
        /// number or null. Parameters are two BSTRs and a required VARIANT.
        /// </summary>
        [DispId(54)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetRegistry([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.BStr)] string p2, [MarshalAs(UnmanagedType.Struct)] object p3);
        
        /// <summary>
        /// Same parameter shape as GetRegistry, but it returns nothing; the managed type of p3
        /// decides the variant type sent, so 1 and "1" arrive differently.
        /// </summary>
        [DispId(55)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void SetRegistry([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.BStr)] string p2, [MarshalAs(UnmanagedType.Struct)] object p3);
        
        /// <summary>
        /// Int in, IDispatch wrapper or null out.
        /// </summary>
        [DispId(58)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object FrameBuffer(int p1);
        
        /// <summary>
        /// Int in, IDispatch wrapper or null out, with the same argument shape as FrameBuffer.
        /// </summary>
        [DispId(59)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object FrameBufferScene(int p1);
        
        /// <summary>
        /// Takes one VT_I4 argument and returns nothing.
        /// </summary>
        [DispId(61)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void TransferView(int p1);
        
        /// <summary>
        /// Int in, bool out, converted from VARIANT_BOOL.
        /// </summary>
        [DispId(62)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool FrameBufferPlaying(int p1);
        
        /// <summary>
        /// Int in, int out. Like every member here, it holds the calling thread until the server's
        /// Invoke returns, so calling it on a UI thread stalls that thread for the duration.
        /// </summary>
        [DispId(63)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int WaitForNextFrame(int p1);
        
        /// <summary>
        /// Same int-in, bool-out shape as FrameBufferPlaying, on its own DispId, 64.
        /// </summary>
        [DispId(64)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool FrameBufferPlayingHw(int p1);
        
        /// <summary>
        /// Int in, BSTR out; a null BSTR arrives as null.
        /// </summary>
        [DispId(66)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetComponents(int p1);
        
        /// <summary>
        /// Parameters are int, BSTR and int; the bool result comes from VARIANT_BOOL.
        /// </summary>
        [DispId(67)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool SetupChannel(int p1, [MarshalAs(UnmanagedType.BStr)] string p2, int p3);
        
        /// <summary>
        /// VARIANT in and VARIANT out, so both the argument and the result may be of any automation
        /// type.
        /// </summary>
        [DispId(71)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetMessageData([MarshalAs(UnmanagedType.Struct)] object p1);
        
        /// <summary>
        /// Takes one BSTR and returns a bool converted from VARIANT_BOOL.
        /// </summary>
        [DispId(72)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool WriteMessageData([MarshalAs(UnmanagedType.BStr)] string p1);
        
        /// <summary>
        /// Takes one required VARIANT and returns nothing.
        /// </summary>
        [DispId(73)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void SetMessageData([MarshalAs(UnmanagedType.Struct)] object p1);
        
        /// <summary>
        /// p1 is marshaled as an IDispatch pointer, so the object passed must expose IDispatch,
        /// either a COM wrapper or a COM-visible managed object; null is sent as a null pointer.
        /// </summary>
        [DispId(74)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void SetCGPlugin([MarshalAs(UnmanagedType.IDispatch)] object p1);
        
        /// <summary>
        /// Four required ints followed by an optional VARIANT; leaving p5 out sends the
        /// missing-argument marker.
        /// </summary>
        [DispId(76)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void BasicModeSize(int p1, int p2, int p3, int p4, [Optional()] [MarshalAs(UnmanagedType.Struct)] object p5);
        
        /// <summary>
        /// Int in, IDispatch wrapper or null out.
        /// </summary>
        [DispId(78)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GL(int p1);
        
        /// <summary>
        /// Takes one BSTR and returns nothing.
        /// </summary>
        [DispId(83)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void RunAdvancedMode([MarshalAs(UnmanagedType.BStr)] string p1);
        
        /// <summary>
        /// Argument-free method that returns an IDispatch wrapper or null.
        /// </summary>
        [DispId(84)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object VideoCapture();
        
        /// <summary>
        /// Takes one required VARIANT and returns nothing.
        /// </summary>
        [DispId(85)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void ConfigureHw([MarshalAs(UnmanagedType.Struct)] object p1);
        
        /// <summary>
        /// Takes a BSTR and an int and returns a bool converted from VARIANT_BOOL.
        /// </summary>
        [DispId(87)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool ExecuteLECommand([MarshalAs(UnmanagedType.BStr)] string p1, int p2);
        
        /// <summary>
        /// Int in, bool out.
        /// </summary>
        [DispId(88)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool TriggerGPI(int p1);
        
        /// <summary>
        /// BSTR in, bool out.
        /// </summary>
        [DispId(89)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool IsDeviceAvailable([MarshalAs(UnmanagedType.BStr)] string p1);
        
        /// <summary>
        /// Int in, int out, both VT_I4.
        /// </summary>
        [DispId(91)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int QueryDongle(int p1);
        
        /// <summary>
        /// Two ints in and an int out, all VT_I4 and positional.
        /// </summary>
        [DispId(92)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int InputLangChange(int p1, int p2);
        
        /// <summary>
        /// Int in, bool out, converted from VARIANT_BOOL.
        /// </summary>
        [DispId(94)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool AcquirePlaylistCS(int p1);
        
        /// <summary>
        /// Argument-free method that returns a VT_I4 integer.
        /// </summary>
        [DispId(95)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int ReleasePlaylistCS();
        
        /// <summary>
        /// Argument-free method that returns an int.
        /// </summary>
        [DispId(96)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int GetPlaylistLock();
        
        /// <summary>
        /// Argument-free method that returns an int.
        /// </summary>
        [DispId(97)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int GetNextIDForCS();
        
        /// <summary>
        /// VARIANT in, BSTR out; passing null sends VT_EMPTY as the argument.
        /// </summary>
        [DispId(99)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string LogFile([MarshalAs(UnmanagedType.Struct)] object p1);
        
        /// <summary>
        /// Int in, IDispatch wrapper or null out.
        /// </summary>
        [DispId(100)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetScene(int p1);
        
        /// <summary>
        /// The result is marshaled as an error code rather than an ordinary integer, read with
        /// HRESULT conventions: 0 is success, and codes with the severity bit set read as negative,
        /// so 0x80004005 arrives as -2147467259.
        /// </summary>
        [DispId(101)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Error)]
        int XMLUpdate(int p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        
        /// <summary>
        /// Returns a plain VT_I4 integer with no error-code marshaling, unlike XMLUpdate's result.
        /// </summary>
        [DispId(102)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int XMLError();
        
        /// <summary>
        /// Argument-free method that returns a BSTR as a managed string.
        /// </summary>
        [DispId(103)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string XMLErrorString();
        
        /// <summary>
        /// Its DispId is 90 even though it sits among members numbered 100 and up; with dispatch
        /// binding only the number matters, so moving the declaration changes nothing, but changing
        /// the number breaks the call.
        /// </summary>
        [DispId(90)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Properties([MarshalAs(UnmanagedType.BStr)] string p1);
        
        /// <summary>
        /// Takes one required VARIANT and returns a bool.
        /// </summary>
        [DispId(104)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool OpenBrowser([MarshalAs(UnmanagedType.Struct)] object p1);
        
        /// <summary>
        /// BSTR key in, VARIANT out; the result's managed type follows the variant type, so callers
        /// should check for null and test the type before casting.
        /// </summary>
        [DispId(105)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetProperty([MarshalAs(UnmanagedType.BStr)] string p1);
        
        /// <summary>
        /// BSTR key and VARIANT value in; the managed type of p2 selects the variant type sent, for
        /// example a double goes as VT_R8 and an int as VT_I4.
        /// </summary>
        [DispId(106)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void SetProperty([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        
        /// <summary>
        /// Takes the message text first and the int second, and returns a bool.
        /// </summary>
        [DispId(112)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool LogMessage([MarshalAs(UnmanagedType.BStr)] string bstrMsg, int iSeverity);
        
        /// <summary>
        /// Its parameter order differs from LogMessage: the int comes first, followed by two BSTRs,
        /// so porting a call between the two needs the arguments reordered.
        /// </summary>
        [DispId(114)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool LogCaseMessage(int iLevel, [MarshalAs(UnmanagedType.BStr)] string bstrCase, [MarshalAs(UnmanagedType.BStr)] string bstrMsg);
        
        /// <summary>
        /// A parameterised property exposed as a C# indexer: C# callers write obj[assetType], while
        /// IndexerName makes it appear to reflection and other languages as DefaultPath. Get and
        /// set both carry DispId 115, and the key goes first as a BSTR on both.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("DefaultPath")]
        [DispId(115)]
        string this[[MarshalAs(UnmanagedType.BStr)] string bAssetType] {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [DispId(115)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(115)]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The VARIANT parameter accepts arrays: an int[] is sent as a SAFEARRAY of VT_I4 inside
        /// the VARIANT. The result is an int.
        /// </summary>
        [DispId(116)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int CreateTextureSource([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.Struct)] object lDispatchIDs);
        
        /// <summary>
        /// Two BSTRs followed by a VARIANT; a string[] passed as sNodeNames crosses as a SAFEARRAY
        /// of BSTR.
        /// </summary>
        [DispId(117)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void InputTextureNames([MarshalAs(UnmanagedType.BStr)] string sourceName, [MarshalAs(UnmanagedType.BStr)] string sourceGUID, [MarshalAs(UnmanagedType.Struct)] object sNodeNames);
        
        /// <summary>
        /// Takes a BSTR and returns a bool, whereas IICommand takes the same string type but
        /// returns an int.
        /// </summary>
        [DispId(118)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool IITransmit([MarshalAs(UnmanagedType.BStr)] string bCommand);
        
        /// <summary>
        /// Argument-free method that returns a bool converted from VARIANT_BOOL.
        /// </summary>
        [DispId(119)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        bool ReleasePause();
        
        /// <summary>
        /// Argument-free void call on DispId 120.
        /// </summary>
        [DispId(120)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void SetForeground();
        
        /// <summary>
        /// Takes a VARIANT rather than the BSTR that IICommand takes, so the caller may pass a
        /// string or other automation value; the result is a VT_I4 integer.
        /// </summary>
        [DispId(121)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int IICommandUnicode([MarshalAs(UnmanagedType.Struct)] object p1);
        
        /// <summary>
        /// Two BSTRs and a VARIANT value; the value's managed type decides the variant type
        /// received by the server.
        /// </summary>
        [DispId(122)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        int SetTextureSourceProperty([MarshalAs(UnmanagedType.BStr)] string sourceName, [MarshalAs(UnmanagedType.BStr)] string prop, [MarshalAs(UnmanagedType.Struct)] object value);

        /// <summary>
        /// Argument-free void call on DispId 125.
        /// </summary>
        [DispId(125)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void NextAlphanumericMessage();
        
        /// <summary>
        /// Argument-free void call on DispId 126, the highest DispId on the interface, so a new
        /// member needs a number the server defines for it.
        /// </summary>
        [DispId(126)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void PrevAlphanumericMessage();
    }
}
