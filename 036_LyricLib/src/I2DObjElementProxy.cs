/*
 * Declares a dispatch-only COM interface that managed code uses to read and write the settings of
 * an object in an unmanaged server and to call its operations. Each member is reached through
 * IDispatch::Invoke by the number in its DispId attribute. Binding therefore rests on those
 * numbers and on the interface Guid, not on member names or their order. Object-typed values
 * travel as VARIANTs, and members marked IDispatch return other COM objects wrapped by the
 * runtime.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LyricLib
{
	/// <summary>
	/// Casting a runtime callable wrapper to this interface queries the COM object for this Guid,
	/// so the Guid has to match the interface the server exposes.
	/// </summary>
	[Guid("6CAA10B3-9CC9-44B2-98F8-34C0DE49AC30")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface I2DObjElementProxy
	{
		/// <summary>
		/// Both accessors carry the property's own DispId as the get and put halves of one dispatch
		/// member; giving them different numbers would call two separate members.
		/// </summary>
		[DispId(1)]
		double PixelAspect
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1)]
			set;
		}

		[DispId(2)]
		bool IIUpdateEnable
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(2)]
			set;
		}

		[DispId(3)]
		bool ExternalUpdateEnable
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(3)]
			set;
		}

		[DispId(4)]
		string Filename
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(4)]
			set;
		}

		[DispId(5)]
		int ReplaceMode
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(5)]
			set;
		}

		[DispId(6)]
		bool EmbedImageData
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(6)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(6)]
			set;
		}

		[DispId(7)]
		bool CompressImageData
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(7)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(7)]
			set;
		}

		/// <summary>
		/// Typed as object, so a get yields the managed form of whatever VARIANT the server
		/// returns, and a set passes the given value as a VARIANT.
		/// </summary>
		[DispId(8)]
		object DBLink
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(8)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(8)]
			set;
		}

		/// <summary>
		/// The member name plays no part in binding here, but DispId 9 does: renaming the property
		/// leaves calls working, while changing the number does not.
		/// </summary>
		[DispId(9)]
		object Verticies
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(9)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(9)]
			set;
		}

		/// <summary>
		/// From here the DispIds belong to a second, higher numeric group. Within one interface
		/// each number must stay unique, whichever group it falls in.
		/// </summary>
		[DispId(65537)]
		object Rect
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65537)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65537)]
			set;
		}

		[DispId(65538)]
		object Text
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65538)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65538)]
			set;
		}

		[DispId(65539)]
		object RGBAImage
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65539)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65539)]
			set;
		}

		[DispId(65540)]
		object Image
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65540)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65540)]
			set;
		}

		[DispId(65541)]
		string Name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65541)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65541)]
			set;
		}

		[DispId(65542)]
		bool AntiAlias
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65542)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65542)]
			set;
		}

		[DispId(65543)]
		int Type
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65543)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65543)]
			set;
		}

		[DispId(65544)]
		object Node
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65544)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65544)]
			set;
		}

		[DispId(65545)]
		string UniqueID
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65545)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65545)]
			set;
		}

		[DispId(65546)]
		bool Continuous
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65546)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65546)]
			set;
		}

		[DispId(65556)]
		int MaskToLayer
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65556)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(65556)]
			set;
		}

		/// <summary>
		/// Listed after the higher DispIds yet numbered 11. Member order has no effect, because
		/// calls go by DispId rather than by vtable slot.
		/// </summary>
		[DispId(11)]
		object ImageSize
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(11)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(11)]
			set;
		}

		[DispId(12)]
		object TemplateSize
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(12)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(12)]
			set;
		}

		[DispId(13)]
		object TextureSize
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(13)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(13)]
			set;
		}

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(10)]
		void RefreshTexture();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65547)]
		void ClipRect(int p1, int p2, int p3, int p4);

		/// <summary>
		/// The string is marshalled as a BSTR. The result is an IDispatch pointer that the caller
		/// casts to a dispatch interface the returned object supports.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(65548)]
		object Properties([MarshalAs(UnmanagedType.BStr)] string p1);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65549)]
		bool Move(int p1, int p2, int p3, bool p4);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65550)]
		void Update();

		/// <summary>
		/// The argument is passed as a VARIANT, so the server receives it in whatever VARIANT type
		/// the managed value maps to.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65551)]
		bool LoadFromURL([MarshalAs(UnmanagedType.Struct)] object p1);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65552)]
		bool ThumbnailImage([MarshalAs(UnmanagedType.Struct)] object p1);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[DispId(65553)]
		object RetrieveDispatchMap();

		/// <summary>
		/// Takes the four mask flags by value, in the same order that GetMaskOptions fills them.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65557)]
		bool SetMaskOptions(bool bMask, bool bSoft, bool bInside, bool bTrim);

		/// <summary>
		/// Each flag is passed by reference so that the server can write the current settings back
		/// into the caller's variables. C# requires them to be assigned before the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65558)]
		bool GetMaskOptions(ref bool bMask, ref bool bSoft, ref bool bInside, ref bool bTrim);

		/// <summary>
		/// Has the same parameter types as Move but its own DispId, so the two calls reach
		/// different server members.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65561)]
		bool MoveByCOR(int p1, int p2, int p3, bool p4);

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65562)]
		bool AlignCOR(double p1, double p2, double p3, int p4);
	}
}
