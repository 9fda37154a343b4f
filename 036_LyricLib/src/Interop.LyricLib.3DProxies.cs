/*
 * Declares two late-bound COM dispatch interfaces through which managed code drives objects owned
 * by an unmanaged server. Casting a COM object to either interface makes the runtime call
 * QueryInterface with the Guid given as its IID. Each later property access or method call is then
 * sent through IDispatch::Invoke using the member's DispId, not its position in the interface. The
 * two interfaces share one block of DispIds from 65537 upward for their common members, while each
 * keeps its own low-numbered members. Because dispatch goes by number, every DispId must match the
 * server's exactly; renaming or reordering members here changes nothing at run time.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LyricLib
{
    /// <summary>
    /// Typed dispatch view of a template object, combining template-specific members (DispIds 1 to
    /// 30) with the shared block starting at 65537. Callers obtain it by casting an existing COM
    /// object, for example the result of NextTemplate; a failed QueryInterface surfaces as an
    /// InvalidCastException.
    /// </summary>
    [Guid("67C8446F-3803-43E7-83D9-CB673B3C27D3"), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface I3DTemplateProxy
    {
        /// <summary>
        /// Properties typed object travel as VARIANT, so the managed value may be a boxed
        /// primitive, a string or a COM object, and a getter must be cast by the caller. A getter
        /// and its setter share one DispId; Invoke tells them apart only by the property-get or
        /// property-put flag.
        /// </summary>
        [DispId(1)]
        object TemplateRect { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] set; }

        [DispId(2)]
        object Background { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] set; }

        [DispId(3)]
        object DBLink { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] set; }

        /// <summary>
        /// Int and bool properties are converted to and from the VARIANT integer and VARIANT_BOOL
        /// forms that Invoke carries.
        /// </summary>
        [DispId(4)]
        int Width { [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(4)] set; }

        [DispId(5)]
        int TextWidth { [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(5)] set; }

        /// <summary>
        /// Takes no arguments and returns nothing, so only its effect on the server object shows
        /// whether it worked.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        void SetActive();

        /// <summary>
        /// The result crosses as an IDispatch pointer and arrives as a runtime-callable wrapper; it
        /// can be null, and it must be cast to I3DTemplateProxy before typed members can be used on
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object NextTemplate();

        [DispId(8)]
        int Height { [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(8)] set; }

        [DispId(9)]
        bool SizeToFitWidth { [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(9)] set; }

        [DispId(10)]
        bool SizeToFitHeight { [MethodImpl(MethodImplOptions.InternalCall), DispId(10)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(10)] set; }

        [DispId(11)]
        int TemplateID { [MethodImpl(MethodImplOptions.InternalCall), DispId(11)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(11)] set; }

        [DispId(12)]
        int JustificationX { [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(12)] set; }

        [DispId(13)]
        int JustificationY { [MethodImpl(MethodImplOptions.InternalCall), DispId(13)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(13)] set; }

        [DispId(14)]
        bool AutoErase { [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(14)] set; }

        [DispId(15)]
        bool WordWrap { [MethodImpl(MethodImplOptions.InternalCall), DispId(15)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(15)] set; }

        [DispId(16)]
        bool Numeric { [MethodImpl(MethodImplOptions.InternalCall), DispId(16)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(16)] set; }

        [DispId(17)]
        bool IIUpdateEnable { [MethodImpl(MethodImplOptions.InternalCall), DispId(17)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(17)] set; }

        [DispId(18)]
        bool ExternalUpdateEnable { [MethodImpl(MethodImplOptions.InternalCall), DispId(18)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(18)] set; }

        [DispId(19)]
        bool AllCaps { [MethodImpl(MethodImplOptions.InternalCall), DispId(19)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(19)] set; }

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        void ResetClipBounds();

        /// <summary>
        /// The single bool argument is sent as a VARIANT_BOOL in Invoke's argument list.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        void SetDefaultLang(bool p1);

        [DispId(22)]
        bool RTLMode { [MethodImpl(MethodImplOptions.InternalCall), DispId(22)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(22)] set; }

        [DispId(23)]
        bool AnimateElements { [MethodImpl(MethodImplOptions.InternalCall), DispId(23)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(23)] set; }

        [DispId(24)]
        bool HorizontalTyping { [MethodImpl(MethodImplOptions.InternalCall), DispId(24)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(24)] set; }

        [DispId(25)]
        bool JustifyClipBounds { [MethodImpl(MethodImplOptions.InternalCall), DispId(25)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(25)] set; }

        [DispId(26)]
        bool Homogenous { [MethodImpl(MethodImplOptions.InternalCall), DispId(26)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(26)] set; }

        [DispId(27)]
        object RectReference { [MethodImpl(MethodImplOptions.InternalCall), DispId(27)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(27)] set; }

        [DispId(28)]
        object TemplateRectReference { [MethodImpl(MethodImplOptions.InternalCall), DispId(28)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(28)] set; }

        [DispId(29)]
        bool Supersample { [MethodImpl(MethodImplOptions.InternalCall), DispId(29)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(29)] set; }

        [DispId(30)]
        bool CorrectForOverlap { [MethodImpl(MethodImplOptions.InternalCall), DispId(30)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(30)] set; }

        /// <summary>
        /// The first member of the shared numbering. I3DObjElementProxy uses the same DispIds for
        /// Rect, RGBAImage, Image, Name, Type, Node and UniqueID, so code that touches only these
        /// members behaves the same through either interface.
        /// </summary>
        [DispId(65537)]
        object Rect { [MethodImpl(MethodImplOptions.InternalCall), DispId(65537)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65537)] set; }

        /// <summary>
        /// DispId 65538 appears only in this interface; I3DObjElementProxy skips it.
        /// </summary>
        [DispId(65538)]
        object Text { [MethodImpl(MethodImplOptions.InternalCall), DispId(65538)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65538)] set; }

        [DispId(65539)]
        object RGBAImage { [MethodImpl(MethodImplOptions.InternalCall), DispId(65539)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65539)] set; }

        [DispId(65540)]
        object Image { [MethodImpl(MethodImplOptions.InternalCall), DispId(65540)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65540)] set; }

        [DispId(65541)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(65541)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65541)] set; }

        [DispId(65542)]
        bool AntiAlias { [MethodImpl(MethodImplOptions.InternalCall), DispId(65542)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65542)] set; }

        [DispId(65543)]
        int Type { [MethodImpl(MethodImplOptions.InternalCall), DispId(65543)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65543)] set; }

        [DispId(65544)]
        object Node { [MethodImpl(MethodImplOptions.InternalCall), DispId(65544)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65544)] set; }

        [DispId(65545)]
        string UniqueID { [MethodImpl(MethodImplOptions.InternalCall), DispId(65545)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65545)] set; }

        [DispId(65546)]
        bool Continuous { [MethodImpl(MethodImplOptions.InternalCall), DispId(65546)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65546)] set; }

        /// <summary>
        /// Takes four ints and returns nothing. The parameter names carry no meaning, so their
        /// order must follow the server's definition.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65547)]
        void ClipRect(int p1, int p2, int p3, int p4);

        /// <summary>
        /// The string is marshalled as a BSTR, and the result comes back as an IDispatch wrapper in
        /// the same way as NextTemplate.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65548)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Properties([MarshalAs(UnmanagedType.BStr)] string p1);

        /// <summary>
        /// Three ints and a flag, returning the server's bool. MoveByCOR has the same signature but
        /// a separate DispId, so the two calls reach different server members.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65549)]
        bool Move(int p1, int p2, int p3, bool p4);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65550)]
        void Update();

        /// <summary>
        /// Marshalling as Struct sends the argument as a VARIANT, so any type the server accepts
        /// for this argument can be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65551)]
        bool LoadFromURL([MarshalAs(UnmanagedType.Struct)] object p1);

        /// <summary>
        /// The argument is sent as a VARIANT in the same way as LoadFromURL.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65552)]
        bool ThumbnailImage([MarshalAs(UnmanagedType.Struct)] object p1);

        /// <summary>
        /// Returns an IDispatch wrapper. As with other dispatch results, it should be null-checked
        /// before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65553)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object RetrieveDispatchMap();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65561)]
        bool MoveByCOR(int p1, int p2, int p3, bool p4);

        /// <summary>
        /// The three doubles are sent as VARIANT doubles and the last argument as an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65562)]
        bool AlignCOR(double p1, double p2, double p3, int p4);
    }

    /// <summary>
    /// Typed dispatch view of a different server object. It has its own IID and DispIds 1 and 2,
    /// shares part of the 65537+ block, and adds mask members at 65556 to 65558. Of the shared
    /// range it leaves out Text, AntiAlias, Continuous, ClipRect, ThumbnailImage and the COR calls,
    /// so those members can't be reached through this interface.
    /// </summary>
    [Guid("F18C4983-92DA-4741-9822-D34D45F46C35"), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface I3DObjElementProxy
    {
        /// <summary>
        /// The string property is marshalled as a BSTR on both the get and the set path.
        /// </summary>
        [DispId(1)]
        string Filename { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] set; }

        [DispId(2)]
        int MaintainSurfaces { [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(2)] set; }

        /// <summary>
        /// Shares DispId 65537 with I3DTemplateProxy.Rect, so the property is dispatched by the
        /// same number on either kind of object.
        /// </summary>
        [DispId(65537)]
        object Rect { [MethodImpl(MethodImplOptions.InternalCall), DispId(65537)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65537)] set; }

        [DispId(65539)]
        object RGBAImage { [MethodImpl(MethodImplOptions.InternalCall), DispId(65539)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65539)] set; }

        [DispId(65540)]
        object Image { [MethodImpl(MethodImplOptions.InternalCall), DispId(65540)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65540)] set; }

        [DispId(65541)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall), DispId(65541)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65541)] set; }

        [DispId(65543)]
        int Type { [MethodImpl(MethodImplOptions.InternalCall), DispId(65543)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65543)] set; }

        [DispId(65544)]
        object Node { [MethodImpl(MethodImplOptions.InternalCall), DispId(65544)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65544)] set; }

        [DispId(65545)]
        string UniqueID { [MethodImpl(MethodImplOptions.InternalCall), DispId(65545)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65545)] set; }

        /// <summary>
        /// Uses the same DispId and marshalling as I3DTemplateProxy.Properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65548)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Properties([MarshalAs(UnmanagedType.BStr)] string p1);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65549)]
        bool Move(int p1, int p2, int p3, bool p4);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65550)]
        void Update();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65551)]
        bool LoadFromURL([MarshalAs(UnmanagedType.Struct)] object p1);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65553)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object RetrieveDispatchMap();

        /// <summary>
        /// This int property and the two mask methods use DispIds that I3DTemplateProxy does not
        /// declare.
        /// </summary>
        [DispId(65556)]
        int MaskToLayer { [MethodImpl(MethodImplOptions.InternalCall), DispId(65556)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(65556)] set; }

        /// <summary>
        /// The four flags are sent as separate VARIANT_BOOL arguments in the order shown; the
        /// returned bool is the server's result.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65557)]
        bool SetMaskOptions(bool bMask, bool bSoft, bool bInside, bool bTrim);

        /// <summary>
        /// Each ref argument is passed by reference, so the server can write back into the caller's
        /// four variables. Because they are ref rather than out, the caller must initialise all
        /// four before the call, and any variable the server leaves unwritten keeps its old value.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65558)]
        bool GetMaskOptions(ref bool bMask, ref bool bSoft, ref bool bInside, ref bool bTrim);
    }
}
