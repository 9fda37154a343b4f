/*
 * Declares a COM dispatch interface with four read-write properties and four bool-returning
 * methods. Image and Rect are untyped VARIANT properties, so the caller must know or check their
 * runtime type.
 */
namespace LyricLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("F99930A7-F01B-459E-9000-ED9613D6D5A9"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICharacterProxy
    {
        [DispId(1)]
        object Image { [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(1), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(2)]
        int AsciiValue { [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(2), MethodImpl(MethodImplOptions.InternalCall)] set; }

        [DispId(3)]
        object Rect { [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(3)] set; }

        [DispId(4)]
        int Descent { [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] set; }

        /// <summary>
        /// DispIds 0x1000d, 0x10015 and 0x10016 match the members of the same names in
        /// IClockTimerProxy, while the properties and Scale use small numbers.
        /// </summary>
        [DispId(0x1000d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Move(int p1, int p2, int p3, bool p4);
        [DispId(0x10015), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SetMaskOptions(bool bMask, bool bSoft, bool bInside, bool bTrim);
        /// <summary>
        /// The flags are passed as by-reference VT_BOOL variants so the COM object can write values
        /// back into the caller's variables, separate from the bool result.
        /// </summary>
        [DispId(0x10016), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool GetMaskOptions(ref bool bMask, ref bool bSoft, ref bool bInside, ref bool bTrim);
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool Scale(int iHoriz, int iVert);
    }
}
