/*
 * Declares a dispatch-only COM interface bound to an existing interface ID, with five methods
 * called through fixed dispatch IDs. Alongside it are five delegates, each copying one method's
 * parameters, return type and marshaling so that .NET handlers can have a matching signature.
 */
namespace LyricLib
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  /// Because of ComImport, the runtime binds to the COM interface with this Guid. Calls go through
  /// IDispatch by dispatch ID, not through vtable order.
  /// </summary>
  [ComImport, Guid("52922BE0-C9E0-4A1B-89CB-623FF4762563"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
  public interface _ILyricServerEvents
  {
    /// <summary>
    /// Callers find methods by these DispId values, which are not consecutive. Changing one breaks
    /// the binding.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
    void Event(int p1);
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(8)]
    void EventEx(int p1, [MarshalAs(UnmanagedType.Struct)] object p2);
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(9)]
    void Status(int pStatType, [MarshalAs(UnmanagedType.BStr)] string pStatMsg);
    /// <summary>
    /// With PreserveSig, the int is passed back as a raw HRESULT instead of being turned into an
    /// exception.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(10)]
    [return: MarshalAs(UnmanagedType.Error)]
    int TransitionEvent(int lFB, int lScene, [MarshalAs(UnmanagedType.BStr)] string szTrans, int lEvent);
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(11)]
    [return: MarshalAs(UnmanagedType.Error)]
    int FrameEvent(int lFB, int lFrame, int lEvent);
  }

  /// <summary>
  /// ComVisible(false) keeps these delegates out of the COM type export.
  /// </summary>
  [ComVisible(false)]
  public delegate void _ILyricServerEvents_EventEventHandler(int p1);

  [ComVisible(false)]
  public delegate void _ILyricServerEvents_EventExEventHandler(int p1, [MarshalAs(UnmanagedType.Struct)] object p2);

  [ComVisible(false)]
  [return: MarshalAs(UnmanagedType.Error)]
  public delegate int _ILyricServerEvents_FrameEventEventHandler(int lFB, int lFrame, int lEvent);

  [ComVisible(false)]
  public delegate void _ILyricServerEvents_StatusEventHandler(int pStatType, [MarshalAs(UnmanagedType.BStr)] string pStatMsg);

  [ComVisible(false)]
  [return: MarshalAs(UnmanagedType.Error)]
  public delegate int _ILyricServerEvents_TransitionEventEventHandler(int lFB, int lScene, [MarshalAs(UnmanagedType.BStr)] string szTrans, int lEvent);
}
