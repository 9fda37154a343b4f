/*
 * Declares a dispatch-only COM interface for an object in an unmanaged server. It has integer,
 * double, string and bool properties and methods to fetch an indexed sub-object, compare, update
 * and reset. Every member binds through IDispatch by its DispId, and each getter and setter shares
 * its property's number. Small and high DispIds sit side by side with gaps between them. Only
 * uniqueness within the interface matters.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LyricLib
{
	[Guid("96BAB3C7-669B-406E-9842-E246BCCC1F57")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	public interface I3DFontProxy
	{
		/// <summary>
		/// Both accessors use DispId 1, the property's own number, so they act as the get and put
		/// halves of one dispatch member.
		/// </summary>
		[DispId(1)]
		int BevelMode
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			set;
		}

		[DispId(2)]
		int BevelType
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			set;
		}

		[DispId(3)]
		int CurveSmoothness
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			set;
		}

		[DispId(4)]
		double BevelDepth
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			set;
		}

		[DispId(5)]
		double CharacterDepth
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			set;
		}

		[DispId(6)]
		double Kerning3D
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(6)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(6)]
			set;
		}

		[DispId(7)]
		double Leading3D
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(7)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(7)]
			set;
		}

		[DispId(8)]
		double Spacing3D
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(8)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(8)]
			set;
		}

		/// <summary>
		/// Here the DispIds jump to the higher group and skip values along the way. Because binding
		/// goes by DispId rather than position, neither the gaps nor the order has any effect.
		/// </summary>
		[DispId(65537)]
		string Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65537)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65537)]
			set;
		}

		[DispId(65538)]
		int Height
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65538)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65538)]
			set;
		}

		[DispId(65540)]
		bool Italic
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65540)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65540)]
			set;
		}

		[DispId(65542)]
		bool Bold
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65542)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65542)]
			set;
		}

		/// <summary>
		/// Nothing on this side checks an index passed to Edge against this count; the value goes
		/// to the server unchanged.
		/// </summary>
		[DispId(65543)]
		int EdgeCount
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65543)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65543)]
			set;
		}

		[DispId(65545)]
		int Color
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65545)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65545)]
			set;
		}

		[DispId(65556)]
		int Leading
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65556)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65556)]
			set;
		}

		[DispId(65557)]
		int Kerning
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65557)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65557)]
			set;
		}

		[DispId(65558)]
		int SpaceWidth
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65558)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65558)]
			set;
		}

		[DispId(65559)]
		int DefaultSpaceWidth
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65559)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65559)]
			set;
		}

		[DispId(65561)]
		bool HasTexture
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65561)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65561)]
			set;
		}

		[DispId(65578)]
		string TexturePath
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65578)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65578)]
			set;
		}

		[DispId(65582)]
		bool HasRamp
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65582)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65582)]
			set;
		}

		/// <summary>
		/// Returns the indexed object as an IDispatch pointer, which the caller casts to a dispatch
		/// interface it supports before reading its members.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(65544)]
		object Edge(int p1);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65560)]
		void Update();

		/// <summary>
		/// The argument is marshalled as an IDispatch pointer, so a managed object passed here is
		/// exposed to the server through IDispatch. The comparison itself happens in the server.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65580)]
		bool IsSame([MarshalAs(UnmanagedType.IDispatch)] object p1);

		/// <summary>
		/// Takes no arguments and returns nothing; the settings it restores are decided by the
		/// server, not by this declaration.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65581)]
		void ResetToDefault();
	}
}
