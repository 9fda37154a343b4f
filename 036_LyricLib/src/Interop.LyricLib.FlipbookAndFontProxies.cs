/*
 * Declares four dispatch-only COM interfaces through which managed code reads and writes settings
 * on objects implemented in unmanaged COM, plus a few methods on those objects. The interfaces
 * cover a paged flipbook with mask options, a font dialog bar with palette files, font edge
 * styling, and font metrics with per-edge and per-character sub-objects. No managed code
 * implements them: a caller gets a COM object from elsewhere and casts it to one of these
 * interfaces. Every call then goes through IDispatch::Invoke with the member's DispId. Member
 * order here is therefore irrelevant, but each Guid and DispId must match what the COM object
 * expects.
 */
namespace LyricLib {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport means the runtime expects a COM object behind this interface and never a managed
    /// implementation. Casting a runtime callable wrapper to IFlipbookProxy makes the runtime call
    /// QueryInterface with the Guid on the next line. If the object does not answer to that Guid,
    /// the cast fails with InvalidCastException.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("66864B7A-E2DC-49B7-A46A-FEA09B760103")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4096)))]
    public interface IFlipbookProxy {
        
        /// <summary>
        /// The DispId is repeated on the property and on each accessor, and get and set share the
        /// same id. IDispatch::Invoke tells a read from a write by its property-get or property-put
        /// flag, not by a separate id. Giving an accessor a different id would send it to a
        /// different dispatch member.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        bool Loop { [System.Runtime.InteropServices.DispIdAttribute(1)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Assigning Loop passes the boolean to Invoke as a VARIANT argument. Whether the
            // object keeps it, or ignores or clamps it, is decided on the COM side and reported to
            // this code only as a completed call.
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// PageCount is writable as well as readable. Nothing in these declarations ties its value
        /// to the index argument of Page, so any bounds rule between them lives in the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int PageCount { [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// The ids jump from 2 to 5 here because 3 and 4 belong to the Page and ResetFlipbook
        /// methods below. Within one interface every DispId must stay unique, so new members need
        /// an id not already used by a property or method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        bool EmbedImageData { [System.Runtime.InteropServices.DispIdAttribute(5)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// EmbedImageData and CompressImageData are independent dispatch members with ids 5 and 6.
        /// Setting one does not touch the other in managed code, so any dependency between them
        /// exists only inside the object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        bool CompressImageData { [System.Runtime.InteropServices.DispIdAttribute(6)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// IgnorePauses and PlayToEnd, ids 7 and 8, are plain boolean get/put pairs with the same
        /// calling pattern as Loop.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        bool IgnorePauses { [System.Runtime.InteropServices.DispIdAttribute(7)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        bool PlayToEnd { [System.Runtime.InteropServices.DispIdAttribute(8)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(8)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// MaskToLayer, SetMaskOptions and GetMaskOptions use the consecutive ids 65556, 65557 and
        /// 65558, far from the small ids of the other members. The three must keep exactly these
        /// values, because Invoke matches on the number alone.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(65556)]
        int MaskToLayer { [System.Runtime.InteropServices.DispIdAttribute(65556)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(65556)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// Page returns its result marshaled as an IDispatch pointer, which reaches managed code as
        /// an object holding a runtime callable wrapper, or null if the COM side returns a null
        /// pointer. Using it through a typed interface needs a cast, and that cast succeeds only if
        /// the returned object answers QueryInterface for that interface's Guid.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        object Page(int p1);
        
        /// <summary>
        /// ResetFlipbook takes no arguments and returns nothing, so the caller has no return value
        /// to check. Whatever state it resets is held by the COM object, and the managed properties
        /// above only see it on their next read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void ResetFlipbook();
        
        /// <summary>
        /// Both string arguments travel as BSTRs, and a null C# string becomes a null BSTR. The
        /// boolean result is only what the COM object reports back, and these declarations do not
        /// define what a false result means.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        bool Replace([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string p1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string p2);
        
        /// <summary>
        /// The four flags are passed by value. SetMaskOptions writes them in one call rather than
        /// through four separate properties, and GetMaskOptions below reads the same four back in
        /// the same order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(65557)]
        bool SetMaskOptions(bool bMask, bool bSoft, bool bInside, bool bTrim);
        
        /// <summary>
        /// The parameters are ref, so the COM object writes its values back into the caller's
        /// variables when the call returns. C# requires each variable to be assigned before the
        /// call. For example, with four locals set to false, after the call they hold whatever
        /// mask, soft, inside and trim values the object reported, and the boolean return is
        /// separate from them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(65558)]
        bool GetMaskOptions(ref bool bMask, ref bool bSoft, ref bool bInside, ref bool bTrim);
    }

    /// <summary>
    /// IFontDlgBar has its own Guid, so a cast to it runs a separate QueryInterface from the other
    /// three interfaces. Its DispIds start again at 1. That causes no clash with Loop or EdgeSize,
    /// because each id is looked up only on the object the call goes to.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("2CB7E1D2-B666-49E1-B08F-9C9475BCFC72")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4096)))]
    public interface IFontDlgBar {
        
        /// <summary>
        /// Face is typed as object, so its value crosses as a VARIANT. A read may yield a wrapped
        /// COM object or a plain value depending on what the object returns, and callers must test
        /// or cast at run time.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        object Face { [System.Runtime.InteropServices.DispIdAttribute(1)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// Edge is also object-typed, and the same rules apply as for Face. Note it is a property
        /// here with DispId 2, unlike the Edge method of IFontProxy, which takes an index and has
        /// its own id.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        object Edge { [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// SavePalette passes the path to the COM object as a BSTR, and the object does the file
        /// work. The boolean result is the only feedback managed code gets, because the signature
        /// has no out parameters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        bool SavePalette([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string zFile);
        
        /// <summary>
        /// RecallPalette takes the same kind of BSTR path argument as SavePalette, and the object
        /// reads the palette from that path. Calling it with a path SavePalette never wrote gives
        /// whatever the object returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        bool RecallPalette([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string zFile);
        
        /// <summary>
        /// UpdateSolidColor sends two integers and gets nothing back. The meaning and valid range
        /// of component and paletteEntry are set by the COM object, not by this declaration.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void UpdateSolidColor(int component, int paletteEntry);
    }
    
    /// <summary>
    /// IFontEdgeProxy has properties only, with contiguous DispIds 1 to 10. Any operation on an
    /// edge is therefore a series of single get or put calls, each a separate Invoke.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("06162D99-9E6F-4A4C-9743-755056366001")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4096)))]
    public interface IFontEdgeProxy {
        
        /// <summary>
        /// EdgeSize, RotationAngle and Blur are plain ints. No unit or range is enforced in managed
        /// code, so out-of-range values reach the COM object unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int EdgeSize { [System.Runtime.InteropServices.DispIdAttribute(1)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int RotationAngle { [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int Blur { [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// A member named Type is legal here. Inside code that also refers to System.Type, the two
        /// are told apart by context, and calls through this interface always mean DispId 4.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        int Type { [System.Runtime.InteropServices.DispIdAttribute(4)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// Color is an int whose bit layout the interface does not fix. It is passed through
        /// untouched in both directions, so callers must use the encoding the COM object uses.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        int Color { [System.Runtime.InteropServices.DispIdAttribute(5)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        int Transparency { [System.Runtime.InteropServices.DispIdAttribute(6)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        int Softness { [System.Runtime.InteropServices.DispIdAttribute(7)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// HasTexture and TexturePath are separate members. Setting one does not change the other
        /// on the managed side, so keeping them consistent, if they need to be, is up to the caller
        /// or the object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        bool HasTexture { [System.Runtime.InteropServices.DispIdAttribute(8)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(8)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// The getter marks its return as a BSTR, so the string is copied out of COM memory into a
        /// managed string. The setter's value travels to Invoke as a string argument under the same
        /// DispId 9.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        string TexturePath { [System.Runtime.InteropServices.DispIdAttribute(9)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(9)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// HasRamp, id 10, is the last edge property. The same name on IFontProxy uses id 30, and
        /// the two are never confused because each is resolved on its own object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        bool HasRamp { [System.Runtime.InteropServices.DispIdAttribute(10)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(10)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
    }
    
    /// <summary>
    /// IFontProxy mixes properties and methods in one id range from 1 to 30. The methods take ids
    /// 8, 24, 27, 28 and 29, which explains the gaps in the property ids below.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("42EEFA8D-809A-4EE9-B235-29BE57EA2EE6")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4096)))]
    public interface IFontProxy {
        
        /// <summary>
        /// Name is marshaled as a BSTR both ways, and a null value crosses as a null BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        string Name { [System.Runtime.InteropServices.DispIdAttribute(1)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(1)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// Height and Width are separate int properties, so changing one does not recompute the
        /// other in managed code. Any link between them, such as AspectRatio below, is kept by the
        /// object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        int Height { [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(2)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        int Width { [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(3)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        bool Italic { [System.Runtime.InteropServices.DispIdAttribute(4)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(4)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        bool Underline { [System.Runtime.InteropServices.DispIdAttribute(5)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(5)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        bool Bold { [System.Runtime.InteropServices.DispIdAttribute(6)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(6)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// EdgeCount is writable. The Edge method at DispId 8 takes an int argument, and which
        /// values are valid for it is decided by the object, not checked here against EdgeCount.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        int EdgeCount { [System.Runtime.InteropServices.DispIdAttribute(7)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(7)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// The id skips from 7 to 9 because 8 is the Edge method. Color and ColorIndex are
        /// independent ints here, with no managed-side conversion between them.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        int Color { [System.Runtime.InteropServices.DispIdAttribute(9)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(9)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        int ColorIndex { [System.Runtime.InteropServices.DispIdAttribute(10)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(10)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// The shear values and AspectRatio are doubles and cross as 8-byte floating-point
        /// VARIANTs. Integer-valued members such as RotationAngle do not, so the fractional part
        /// survives only for these.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        double HorizShear { [System.Runtime.InteropServices.DispIdAttribute(11)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(11)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        double VerticalShear { [System.Runtime.InteropServices.DispIdAttribute(12)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(12)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        bool HorizontalFlip { [System.Runtime.InteropServices.DispIdAttribute(13)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(13)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        bool VerticalFlip { [System.Runtime.InteropServices.DispIdAttribute(14)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(14)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// RotationAngle here has id 15, while the member of the same name on IFontEdgeProxy has id
        /// 2. The two are distinct dispatch members on different objects.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        int RotationAngle { [System.Runtime.InteropServices.DispIdAttribute(15)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(15)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        double AspectRatio { [System.Runtime.InteropServices.DispIdAttribute(16)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(16)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// XYFilter, Transparency and Blur are plain ints passed through unchanged. How they
        /// combine into output is decided by the object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        int XYFilter { [System.Runtime.InteropServices.DispIdAttribute(17)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(17)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        int Transparency { [System.Runtime.InteropServices.DispIdAttribute(18)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(18)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        int Blur { [System.Runtime.InteropServices.DispIdAttribute(19)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(19)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// Leading and Kerning are settable ints, and no range is checked before they reach the COM
        /// object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(20)]
        int Leading { [System.Runtime.InteropServices.DispIdAttribute(20)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(20)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(21)]
        int Kerning { [System.Runtime.InteropServices.DispIdAttribute(21)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(21)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        int SpaceWidth { [System.Runtime.InteropServices.DispIdAttribute(22)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(22)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// SpaceWidth and DefaultSpaceWidth have separate ids 22 and 23, and both are writable.
        /// Managed code does not copy one into the other, and 24 after them is the Update method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        int DefaultSpaceWidth { [System.Runtime.InteropServices.DispIdAttribute(23)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(23)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// HasTexture and TexturePath use ids 25 and 26 here, not the 8 and 9 they have on the edge
        /// interface. Copying a value between the two interfaces means reading one property and
        /// writing the other.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(25)]
        bool HasTexture { [System.Runtime.InteropServices.DispIdAttribute(25)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(25)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        [System.Runtime.InteropServices.DispIdAttribute(26)]
        string TexturePath { [System.Runtime.InteropServices.DispIdAttribute(26)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(26)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// HasRamp takes id 30, after the methods at 27 to 29. Keeping ids unique requires checking
        /// both the property list and the method list.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(30)]
        bool HasRamp { [System.Runtime.InteropServices.DispIdAttribute(30)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [System.Runtime.InteropServices.DispIdAttribute(30)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set; }
        
        /// <summary>
        /// Edge returns a sub-object as an IDispatch pointer, which appears as object, or null if
        /// the COM side hands back a null pointer. The caller must cast it before using typed
        /// members, and that cast succeeds only if the object answers QueryInterface for that
        /// interface's Guid.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        object Edge(int p1);
        
        /// <summary>
        /// Update takes no arguments and returns nothing. Whatever the object recomputes, callers
        /// see it only by reading properties again afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        void Update();
        
        /// <summary>
        /// CharacterData follows the same pattern as Edge: an int argument in, an
        /// IDispatch-marshaled object out, with a cast needed on the caller's side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [System.Runtime.InteropServices.DispIdAttribute(27)]
        object CharacterData(int p1);
        
        /// <summary>
        /// The argument is handed over as an IDispatch pointer, so it must be an object the interop
        /// layer can expose through IDispatch, and null crosses as a null pointer. The comparison
        /// itself runs in the COM object, which reports its answer as the boolean result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(28)]
        bool IsSame([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)] object p1);
        
        /// <summary>
        /// ResetToDefault takes no arguments and returns nothing. Property values read before the
        /// call may be stale afterwards, so read them again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(29)]
        void ResetToDefault();
    }
}
