/*
 * Declares managed views of COM types so .NET code can drive a COM server. The runtime supplies
 * every call at run time; no method here has a managed body. IWindowsGLProxy is a dispatch-only
 * interface, so each call is sent through IDispatch by its DispId. The three classes are creatable
 * coclasses: `new` on one creates the COM object named by its Guid, and calls on its members reach
 * that object. VARIANT arguments and results appear as object, and interface results appear as
 * late-bound objects that callers cast or use dynamically.
 */
namespace LyricLib {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Because of InterfaceIsIDispatch, calls bind by DispId through IDispatch::Invoke and not by
    /// vtable slot. Reordering the members is therefore harmless, but changing a DispId sends the
    /// call to a different server member. The Guid must match the interface ID the server answers
    /// QueryInterface with, or the cast to this interface fails.
    /// </summary>
    [ComImport()]
    [Guid("E82BFA91-84A5-453F-A5D2-26CEF21CEC8E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface IWindowsGLProxy {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Begin(int p1);
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void End();
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Flush();
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Finish();
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Vertex2i(int p1, int p2);
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Color3f(float p1, float p2, float p3);
        
        /// <summary>
        /// The last argument is a VARIANT passed by reference, so the caller must supply a
        /// variable. After the call, that variable holds whatever value the server wrote into it.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ReadPixels(int p1, int p2, int p3, int p4, int p5, int p6, [MarshalAs(UnmanagedType.Struct)] ref object p7);
        
        [DispId(8)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Clear(int p1);
        
        [DispId(9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Enable(int p1);
        
        [DispId(10)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Disable(int p1);
        
        [DispId(11)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool IsEnabled(int p1);
        
        [DispId(12)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ShadeModel(int p1);
        
        [DispId(13)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Color4f(float p1, float p2, float p3, float p4);
        
        /// <summary>
        /// The third argument is a VARIANT passed by value. Its contents travel to the server but
        /// are not copied back.
        /// </summary>
        [DispId(14)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Materialfv(int p1, int p2, [MarshalAs(UnmanagedType.Struct)] object p3);

        [DispId(15)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Materialf(int p1, int p2, float p3);
        
        [DispId(16)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int GenLists(int p1);
        
        [DispId(17)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void NewList(int p1, int p2);
        
        [DispId(18)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void EndList();
        
        [DispId(19)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void CallList(int p1);
        
        [DispId(20)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Translatef(double p1, double p2, double p3);
        
        [DispId(21)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Scalef(double p1, double p2, double p3);
        
        [DispId(22)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Vertex3f(float p1, float p2, float p3);
        
        [DispId(23)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Normal3f(float p1, float p2, float p3);
        
        [DispId(24)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BlendFunc(int p1, int p2);
        
        [DispId(25)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DepthMask(int p1);
        
        [DispId(26)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DepthFunc(int p1);
        
        /// <summary>
        /// Each of these Get methods takes two ints and returns a VARIANT. The result's runtime
        /// type is whatever the server put in it, and callers must test or cast it before use.
        /// </summary>
        [DispId(27)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetIntegerv(int p1, int p2);
        
        [DispId(28)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetBooleanv(int p1, int p2);
        
        [DispId(29)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetDoublev(int p1, int p2);
        
        /// <summary>
        /// Three doubles and three VARIANTs go in. The three ref doubles are written back by the
        /// server, so the caller reads them only after the call. The int result is passed back
        /// unchanged and is separate from those outputs.
        /// </summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int UnProject(double p1, double p2, double p3, [MarshalAs(UnmanagedType.Struct)] object p4, [MarshalAs(UnmanagedType.Struct)] object p5, [MarshalAs(UnmanagedType.Struct)] object p6, ref double p7, ref double p8, ref double p9);
        
        [DispId(31)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int Project(double p1, double p2, double p3, [MarshalAs(UnmanagedType.Struct)] object p4, [MarshalAs(UnmanagedType.Struct)] object p5, [MarshalAs(UnmanagedType.Struct)] object p6, ref double p7, ref double p8, ref double p9);
        
        /// <summary>
        /// Like ReadPixels, this passes a VARIANT by reference. The object variable the caller
        /// supplies is replaced by the server's output.
        /// </summary>
        [DispId(32)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void GenTextures(int p1, [MarshalAs(UnmanagedType.Struct)] ref object p2);
        
        [DispId(33)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool IsTexture(int p1);
        
        [DispId(34)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BindTexture(int p1, int p2);
        
        [DispId(35)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DeleteTextures(int p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        
        /// <summary>
        /// Takes a single VARIANT, so the server decides how many values it reads from that one
        /// argument.
        /// </summary>
        [DispId(36)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void TexCoordf([MarshalAs(UnmanagedType.Struct)] object p1);
        
        [DispId(37)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void TexImage2D(int p1, int p2, int p3, int p4, int p5, int p6, int p7, int p8, [MarshalAs(UnmanagedType.Struct)] object p9);
        
        [DispId(38)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void TexEnvi(int p1, int p2, int p3);
        
        [DispId(39)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void TexParameteri(int p1, int p2, int p3);
        
        [DispId(40)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        int GetError();
        
        /// <summary>
        /// A dispatch property's getter and setter share one DispId and differ only in invoke kind
        /// (property get or put), so both accessors carry DispId 41. Under COM interop the bool
        /// travels as a VARIANT_BOOL.
        /// </summary>
        [DispId(41)]
        bool IsDuet { [DispId(41)] [MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(41)] [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }
    
    /// <summary>
    /// Implements ITransitionProxy and TransitionProxy with no generated class interface, so its
    /// members reach COM only through those interfaces. FCanCreate lets `new
    /// TransitionProxyClass()` create the object from the class Guid. The DispIds declared here are
    /// not contiguous; each one must still equal the server's ID for that member.
    /// </summary>
    [ComImport()]
    [Guid("B3345A97-D20B-4F79-A33B-96B76396054B")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class TransitionProxyClass : ITransitionProxy, TransitionProxy {
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Activate();
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AddNode([MarshalAs(UnmanagedType.Struct)] object pNode);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AddNodeByID(int iNodeID);
        
        /// <summary>
        /// Returns a signed byte, not a bool or int. Callers compare the raw value, because the
        /// server defines what it means.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern sbyte DelOutputGPIs(int lFrame);
        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern sbyte AddOutputGPI(int lFrame, int iGPI);
        
        /// <summary>
        /// GetEvent, AddEvent, Event and NewEvent share the signature (eType, lFrame) and differ
        /// only by DispId. Each returns an IDispatch pointer as an object, which is null when the
        /// server returns a null pointer.
        /// </summary>
        [DispId(8)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object GetEvent(int eType, int lFrame);
        
        [DispId(9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object AddEvent(int eType, int lFrame);
        
        [DispId(10)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Event(int eType, int lFrame);
        
        [DispId(11)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int AddFrameNotification(int lFrame);
        
        [DispId(12)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern sbyte SetGPI(int iGPI);
        
        [DispId(13)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object NewEvent(int eType, int lFrame);
        
        /// <summary>
        /// The name travels as a BSTR and the returned object is late-bound. A caller needs a cast
        /// or dynamic dispatch to use the copy.
        /// </summary>
        [DispId(16)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Copy([MarshalAs(UnmanagedType.BStr)] string NewTransitionName, int Options);
    }
    
    /// <summary>
    /// A creatable coclass built like TransitionProxyClass, implementing INodeProxy and NodeProxy.
    /// Its DispIds start at 24 and skip several values, and each must line up with the server's
    /// numbering.
    /// </summary>
    [ComImport()]
    [Guid("6B06E8CF-919A-45D2-9778-5A54E261E301")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class NodeProxyClass : INodeProxy, NodeProxy {
        
        [DispId(24)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void KeyFrame(short p1, int p2, double p3, [MarshalAs(UnmanagedType.Struct)] object p4);
        
        [DispId(25)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Properties([MarshalAs(UnmanagedType.BStr)] string p1);
        
        /// <summary>
        /// Both ints are passed by reference, so the server can write values back into the caller's
        /// variables alongside the bool result.
        /// </summary>
        [DispId(26)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool Position(ref int p1, ref int p2);
        
        [DispId(27)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Element(int p1);
        
        [DispId(28)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object GetChild(int p1);
        
        /// <summary>
        /// Child takes a VARIANT, whereas GetChild takes an int. Any automation-compatible value
        /// can be passed here, and the server interprets it.
        /// </summary>
        [DispId(29)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Child([MarshalAs(UnmanagedType.Struct)] object p1);
        
        [DispId(30)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object SelectedRow();
        
        [DispId(31)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object AddRow();
        
        [DispId(32)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object AnimationState(int p1, [MarshalAs(UnmanagedType.Struct)] object p2);
        
        [DispId(33)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Delete();
        
        /// <summary>
        /// The bool argument is sent as a VARIANT_BOOL, the default for bool in COM interop.
        /// </summary>
        [DispId(34)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SuppressUpdates(bool p1);
        
        [DispId(35)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string SurfaceTex(int p1, int p2);
        
        [DispId(36)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int SurfaceUnits(int p1);
        
        [DispId(37)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void ApplyTexture(int p1, int p2, [MarshalAs(UnmanagedType.BStr)] string p3);
        
        [DispId(38)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool InTransition([MarshalAs(UnmanagedType.BStr)] string p1);
        
        [DispId(39)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object GetTransform([MarshalAs(UnmanagedType.BStr)] string p1);
        
        /// <summary>
        /// MarshalAs(UnmanagedType.Error) marks the int as an HRESULT in the type library. With
        /// PreserveSig the status code comes back as a plain int, so callers must check it
        /// themselves.
        /// </summary>
        [DispId(41)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        public virtual extern int Update(int p1, int p2, int p3, [MarshalAs(UnmanagedType.BStr)] string p4);
        
        [DispId(43)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool IsInGroup();
        
        [DispId(44)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object GroupNode();
        
        /// <summary>
        /// Returns an HRESULT-typed int, like Update. The value argument is a VARIANT, so its
        /// managed type decides which automation type the server receives.
        /// </summary>
        [DispId(47)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Error)]
        public virtual extern int SetEffectParam([MarshalAs(UnmanagedType.BStr)] string zEffectName, [MarshalAs(UnmanagedType.BStr)] string zParamName, [MarshalAs(UnmanagedType.Struct)] object v);
        
        /// <summary>
        /// Returns the parameter as a VARIANT. Its managed type depends on what the server stored,
        /// so callers should check it before casting.
        /// </summary>
        [DispId(48)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetEffectParam([MarshalAs(UnmanagedType.BStr)] string zEffectName, [MarshalAs(UnmanagedType.BStr)] string zParamName);
        
        /// <summary>
        /// The argument is a VARIANT, so a string or a number can be passed as name_or_index. The
        /// server receives whichever automation type the caller's value maps to.
        /// </summary>
        [DispId(49)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Attribute([MarshalAs(UnmanagedType.Struct)] object name_or_index);
    }
    
    /// <summary>
    /// ComSourceInterfaces names _ILyricServerEvents as the event source in a list separated by
    /// null characters and ended by two. Implementing _ILyricServerEvents_Event lets managed
    /// handlers attach to those events through COM connection points. The server object is created
    /// with `new` from the class Guid.
    /// </summary>
    [ComImport()]
    [Guid("C8E607B5-3246-4C3A-8268-2EBD497D60B7")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("LyricLib._ILyricServerEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class LyricServerClass : ILyricServer, LyricServer, _ILyricServerEvents_Event {
        
        /// <summary>
        /// These two members omit PreserveSig. As a result, the runtime treats the native return as
        /// an HRESULT, throws a COMException on a failure code, and otherwise hands back the value
        /// the server returned.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetLyric();
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Shutdown();
    }
}
