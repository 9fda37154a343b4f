/*
 * Declares three late-bound COM interfaces through which managed code drives an external object
 * with a count and indexed entries, a single entry, and an image object. Each is marked ComImport
 * with an IDispatch interface type, so the runtime supplies no implementation. Every property
 * access and method call is routed through IDispatch::Invoke on a COM object obtained elsewhere,
 * and the member is selected by its DispId rather than by its position in the interface. Arguments
 * and results travel mostly as VARIANTs or BSTRs, and ref parameters let the COM object write
 * values back into the caller's variables.
 */
namespace LyricLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid must equal the interface identifier the COM object answers to. Casting a COM object
    /// to this interface performs a QueryInterface for it, and the cast fails if the object does
    /// not answer.
    /// </summary>
    [Guid("B3EC8C8E-30A5-4292-8E3C-A9C7ADC8DE05"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IKeyFrameEntryProxy
    {
        /// <summary>
        /// Getter and setter share DispId 1. The runtime tells them apart by invoking with a
        /// property-get or property-put flag, so the order the accessors are written in has no
        /// effect.
        /// </summary>
        [DispId(1)]
        int Attribute { [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// Lower-case names such as value and frame stand as they are. With dispatch binding only
        /// the DispId reaches the COM object, so renaming the C# member would not change the call,
        /// while changing the number would.
        /// </summary>
        [DispId(2)]
        double value { [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(3)]
        int Interpolation { [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(4)]
        int frame { [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }

    [Guid("D85FDFD3-9231-473F-BDD0-F1BB85879E49"), ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IKeyFrameProxy
    {
        /// <summary>
        /// Count is declared writable as well as readable; whether a put on DispId 1 succeeds is up
        /// to the COM object.
        /// </summary>
        [DispId(1)]
        int Count { [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// The result comes back as a raw IDispatch pointer wrapped as a managed object. Casting it
        /// to an interface performs a QueryInterface on the COM object.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object KeyFrame(int entryNo);
        /// <summary>
        /// The entry is passed as a VARIANT, so any managed object can be given and is converted
        /// before the call. DeleteKeyframe at DispId 10 identifies an entry by two integers
        /// instead.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Delete([MarshalAs(UnmanagedType.Struct)] object varKeyframeEntry);
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool DeleteTrack(int attribute);
        /// <summary>
        /// Frame, attribute and value have fixed types, but Method is a VARIANT, so its type is
        /// whatever the caller packs into it. The int result is whatever the COM object returns.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int Add(int Frame, int Attribute, double Value, [MarshalAs(UnmanagedType.Struct)] object Method);
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SuppressUpdates(bool Suppress);
        /// <summary>
        /// All four arguments are VARIANTs, so each can carry a SAFEARRAY. For example, passing a
        /// managed int[] of frames marshals it as a VARIANT holding an array of 4-byte integers.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AddMany([MarshalAs(UnmanagedType.Struct)] object varFrame, [MarshalAs(UnmanagedType.Struct)] object varAttribute, [MarshalAs(UnmanagedType.Struct)] object varValue, [MarshalAs(UnmanagedType.Struct)] object varMethod);
        [DispId(8), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsOnActiveTransition();
        /// <summary>
        /// Value is passed by reference, so the COM object can write a number into the caller's
        /// double. The bool result comes back separately from that output.
        /// </summary>
        [DispId(9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool GetKeyFrameValue(int Frame, int Attribute, ref double Value);
        [DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool DeleteKeyframe(int attribute, int frame);
        /// <summary>
        /// AddEx and AddManyEx take the same arguments as Add and AddMany plus a trailing Options
        /// VARIANT. They are separate dispatch members with their own ids 11 and 12, not overloads.
        /// </summary>
        [DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AddEx(int Frame, int Attribute, double Value, [MarshalAs(UnmanagedType.Struct)] object Method, [MarshalAs(UnmanagedType.Struct)] object Options);
        [DispId(12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AddManyEx([MarshalAs(UnmanagedType.Struct)] object varFrame, [MarshalAs(UnmanagedType.Struct)] object varAttribute, [MarshalAs(UnmanagedType.Struct)] object varValue, [MarshalAs(UnmanagedType.Struct)] object varMethod, [MarshalAs(UnmanagedType.Struct)] object varOptions);
    }

    /// <summary>
    /// Methods use DispIds 1 to 13 and 0x10 to 0x12 (16 to 18), while properties fill 14, 15 and 19
    /// to 21, so each id from 1 through 21 is used exactly once. A new member needs an id the COM
    /// object actually exposes.
    /// </summary>
    [Guid("C0F05A87-99FE-401B-B1D9-D520CFEB75F6"), ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IImageProxy
    {
        /// <summary>
        /// bool properties and results cross as VARIANT booleans, where true is -1 inside the
        /// VARIANT; the runtime converts it to and from a managed bool.
        /// </summary>
        [DispId(14)]
        bool RemovePreMultiply { [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(15)]
        bool UsePBuffer { [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(19)]
        bool UseSquarePixelsForExport { [DispId(19), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; [DispId(19), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(20)]
        double PixelAspectForExport { [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(21)]
        int TextureName { [DispId(21), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] set; [DispId(21), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        /// <summary>
        /// File names and options are marshaled as BSTRs, so each managed string is turned into a
        /// length-prefixed COM string for the duration of the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(1)]
        bool Save([MarshalAs(UnmanagedType.BStr)] string bFileName, [MarshalAs(UnmanagedType.BStr)] string bOptions);
        /// <summary>
        /// Load returns a VARIANT, so the result may be of any type the COM object chooses. It
        /// arrives as a boxed managed value or an array, or as null when the VARIANT is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Load([MarshalAs(UnmanagedType.BStr)] string bFileName, [MarshalAs(UnmanagedType.BStr)] string bOptions, [MarshalAs(UnmanagedType.BStr)] string bFormat);
        /// <summary>
        /// p2 and p3 are by-reference VARIANTs: the caller passes objects in and reads back
        /// whatever the COM object stores into them before the call returns.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Size([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.Struct)] ref object p2, [MarshalAs(UnmanagedType.Struct)] ref object p3);
        /// <summary>
        /// All three arguments are ref VARIANTs, so the caller can pass placeholder objects and
        /// read the pixel data, width and height from the same variables afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void GetImageData([MarshalAs(UnmanagedType.Struct)] ref object varImageData, [MarshalAs(UnmanagedType.Struct)] ref object varWidth, [MarshalAs(UnmanagedType.Struct)] ref object varHeight);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        void SetImageData([MarshalAs(UnmanagedType.Struct)] ref object varPixelData);
        /// <summary>
        /// WriteToSharedMemory takes no name, so the block it writes to depends on state held by
        /// the COM object, such as a block opened through this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        bool OpenSharedMemory([MarshalAs(UnmanagedType.BStr)] string SharedName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        bool WriteToSharedMemory();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        void ElementImageData([MarshalAs(UnmanagedType.Struct)] ref object varPixelData, [MarshalAs(UnmanagedType.BStr)] string bOptions);
        /// <summary>
        /// The pixel data is an in-only VARIANT, so no changes are copied back into it, and the
        /// channels return through three ref VARIANTs. The last three arguments are passed by
        /// value.
        /// </summary>
        [DispId(9), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool ToRGB([MarshalAs(UnmanagedType.Struct), In] object varPixelData, [MarshalAs(UnmanagedType.Struct)] ref object varChanR, [MarshalAs(UnmanagedType.Struct)] ref object varChanG, [MarshalAs(UnmanagedType.Struct)] ref object varChanB, [MarshalAs(UnmanagedType.Struct)] object varNotUsed, [MarshalAs(UnmanagedType.Struct)] object varMASK_ON, [MarshalAs(UnmanagedType.Struct)] object varCHAN_FOR_MASK);
        [DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool FromRGBA([MarshalAs(UnmanagedType.Struct), In] object varPixelData, int intWidth, int intHeight, [MarshalAs(UnmanagedType.Struct), In] object varChanRGBA);
        [DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool Dimensions([MarshalAs(UnmanagedType.Struct)] ref object varWidth, [MarshalAs(UnmanagedType.Struct)] ref object varHeight);
        /// <summary>
        /// Plain ints and bools are passed by value next to three ref VARIANTs, so only
        /// varPixelData, vHD and vWidth can come back changed.
        /// </summary>
        [DispId(12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ElementFieldData([MarshalAs(UnmanagedType.Struct)] ref object varPixelData, int iField, bool bFullFrame, int dominence, int topness, bool bSwapFields, [MarshalAs(UnmanagedType.Struct)] ref object vHD, [MarshalAs(UnmanagedType.Struct)] ref object vWidth);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)]
        bool FromDIB([MarshalAs(UnmanagedType.Struct)] ref object bDIB);
        /// <summary>
        /// DispId 0x10 is 16 in decimal; Invoke only sees the number, so hex and decimal notation
        /// mean the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)]
        int Effect([MarshalAs(UnmanagedType.BStr)] string p1, [MarshalAs(UnmanagedType.BStr)] string p2, [MarshalAs(UnmanagedType.Struct)] object p3, [MarshalAs(UnmanagedType.Struct)] object p4, [MarshalAs(UnmanagedType.Struct)] object p5, [MarshalAs(UnmanagedType.Struct)] object p6);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)]
        bool VariantTest([MarshalAs(UnmanagedType.Struct)] ref object x, [MarshalAs(UnmanagedType.Struct)] ref object y, [MarshalAs(UnmanagedType.Struct)] ref object z);
        /// <summary>
        /// dataSize and quality are ref ints, so they cross as by-reference integers and the
        /// caller's variables may hold new values after the call.
        /// </summary>
        [DispId(0x12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool JPEGTest([MarshalAs(UnmanagedType.Struct)] ref object varImageData, [MarshalAs(UnmanagedType.Struct)] ref object xSize, [MarshalAs(UnmanagedType.Struct)] ref object ySize, ref int dataSize, ref int quality);
    }
}
