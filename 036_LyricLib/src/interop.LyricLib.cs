/*
 * Declares managed views of COM objects so .NET code can call them and receive their callbacks.
 * EventProxyClass is a creatable COM class whose methods have no managed body, so the runtime
 * forwards each call to the underlying COM object. The sink helper receives callbacks from the COM
 * side and passes each one to the delegate stored in its matching field. The two dispatch
 * interfaces expose properties and one method that are reached through IDispatch by their DispId
 * numbers.
 */
namespace LyricLib {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    // CAUTION: Do not directly modify this file.
    
    [Guid("0D630D04-C48A-49C4-99AA-BF7391B7D9F8")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport()]
    public class EventProxyClass : EventProxy, IEventProxy {
        /// <summary>
        /// PreserveSig makes the runtime return the COM method's own result unchanged instead of
        /// converting a failure code into an exception, so callers must check the returned value
        /// themselves.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.I4)]
        public virtual extern int Type();
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.I4)]
        public virtual extern int frame();
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern sbyte Move([In, MarshalAs(UnmanagedType.I4)] int value);
        
        /// <summary>
        /// UnmanagedType.Struct on an object parameter marshals it as a VARIANT, so value can be
        /// any type a VARIANT can carry; name is passed as a BSTR.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern sbyte SetParam([MarshalAs(UnmanagedType.BStr)] string name, [MarshalAs(UnmanagedType.Struct)] object value);
    }
    
    /// <summary>
    /// The COM source calls these public methods when it raises an event, and each method relays
    /// the call to one delegate field, so subscribing means assigning a field.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ILyricServerEvents_SinkHelper : _ILyricServerEvents {
        /// <summary>
        /// Starts at 0 and is never read by this class; it is a slot for other code to keep
        /// whatever value identifies this sink's registration.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// One delegate per callback, public so subscribing code can set or clear it; a null field
        /// means that callback is ignored.
        /// </summary>
        public _ILyricServerEvents_EventEventHandler m_EventDelegate;
        public _ILyricServerEvents_EventExEventHandler m_EventExDelegate;
        public _ILyricServerEvents_StatusEventHandler m_StatusDelegate;
        public _ILyricServerEvents_TransitionEventEventHandler m_TransitionEventDelegate;
        public _ILyricServerEvents_FrameEventEventHandler m_FrameEventDelegate;
        
        /// <summary>
        /// Internal, so only this assembly can create a sink, and every sink starts with cookie 0
        /// and no handlers attached.
        /// </summary>
        internal _ILyricServerEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_EventDelegate = null;
            this.m_EventExDelegate = null;
            this.m_StatusDelegate = null;
            this.m_TransitionEventDelegate = null;
            this.m_FrameEventDelegate = null;
        }
        
        public void Event(int a) {
            // The null check lets a callback that arrives before a handler is attached, or after
            // it is cleared, do nothing instead of throwing NullReferenceException.
            if ((this.m_EventDelegate != null)) {
                this.m_EventDelegate(a);
                return;
            }
        }
        
        public void EventEx(int a, object b) {
            if ((this.m_EventExDelegate != null)) {
                this.m_EventExDelegate(a, b);
                return;
            }
        }
        
        public void Status(int a, string b) {
            if ((this.m_StatusDelegate != null)) {
                this.m_StatusDelegate(a, b);
                return;
            }
        }
        
        /// <summary>
        /// The handler's int result goes back to the COM caller. With no handler the method returns
        /// 0, so the COM side sees 0 for an unsubscribed transition event.
        /// </summary>
        public int TransitionEvent(int a, int b, string c, int d) {
            if ((this.m_TransitionEventDelegate != null)) {
                return this.m_TransitionEventDelegate(a, b, c, d);
            }
            else {
                return 0;
            }
        }
        
        /// <summary>
        /// Follows the same rule: FrameEvent(1, 2, 3) returns 0 when no delegate is set, and
        /// returns 7 when the set delegate returns 7.
        /// </summary>
        public int FrameEvent(int a, int b, int c) {
            if ((this.m_FrameEventDelegate != null)) {
                return this.m_FrameEventDelegate(a, b, c);
            }
            else {
                return 0;
            }
        }
    }
    
    /// <summary>
    /// Dispatch-only interface. Each member is invoked through IDispatch by its DispId, so those
    /// numbers must match the ones the COM object defines.
    /// </summary>
    [ComImport()]
    [Guid("AD414262-6929-4F4E-8C94-7EF73AFEF5AB")]
    [TypeLibType(4096)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface CCustomPropertiesContextProxy {
        
        [DispId(1)]
        string Name {
            // The getter and setter share DispId 1. IDispatch tells them apart by invoke kind
            // (property get versus put), not by number.
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(2)]
        int CommandID {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.I4)]
            get;
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.I4)]
            set;
        }
        
        /// <summary>
        /// The count can be written as well as read. This declaration applies no check that it
        /// agrees with what Property can return.
        /// </summary>
        [DispId(3)]
        int PropertyCount {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.I4)]
            get;
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.I4)]
            set;
        }
        
        /// <summary>
        /// Returns the COM object's IDispatch pointer wrapped as object, so callers need a cast or
        /// late binding to use it. PreserveSig keeps a failing call from throwing.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Property([In(), MarshalAs(UnmanagedType.I4)] int index);
    }
    
    /// <summary>
    /// Six read-write properties, DispIds 1 to 6, each marshaled as a 32-bit integer or a BSTR.
    /// </summary>
    [ComImport()]
    [Guid("F596C859-E670-4AC5-B9F0-845673AB3BF5")]
    [TypeLibType(4096)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface DBLinkProxy {
        
        /// <summary>
        /// Declared as a 4-byte int rather than bool, so callers pass whatever integer the COM
        /// object expects without conversion.
        /// </summary>
        [DispId(1)]
        int Enabled {
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.I4)]
            get;
            [DispId(1)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.I4)]
            set;
        }
        
        [DispId(2)]
        string DataSource {
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(2)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(3)]
        string Table {
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(3)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(4)]
        string Field {
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(4)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(5)]
        int RecordNumber {
            [DispId(5)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.I4)]
            get;
            [DispId(5)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.I4)]
            set;
        }
        
        /// <summary>
        /// Held as a plain 32-bit int with no range check on this side. Any value the caller sets
        /// is passed to the COM object as given.
        /// </summary>
        [DispId(6)]
        int DecimalPlaces {
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.I4)]
            get;
            [DispId(6)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.I4)]
            set;
        }
    }
}
