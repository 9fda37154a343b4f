/*
 * Declares a dispatch-only COM interface with two integer properties and a keyed get/set pair
 * whose values travel as VARIANTs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LyricLib
{
	[Guid("3EA981E7-CC0E-43DC-8997-B840D4EAD3BB")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	public interface I3DFontEdgeProxy
	{
		/// <summary>
		/// DispIds need only be unique within one interface, so these numbers can repeat ones used
		/// by other interfaces without conflict.
		/// </summary>
		[DispId(65540)]
		int Type
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65540)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65540)]
			set;
		}

		[DispId(65541)]
		int Color
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65541)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65541)]
			set;
		}

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetKeyParam([MarshalAs(UnmanagedType.BStr)] string s, int f);

		/// <summary>
		/// Takes the same string and integer pair as GetKeyParam, plus a VARIANT value, and reports
		/// the server's outcome as a bool.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(2)]
		bool SetKeyParam([MarshalAs(UnmanagedType.BStr)] string s, int f, [MarshalAs(UnmanagedType.Struct)] object v);
	}
}
