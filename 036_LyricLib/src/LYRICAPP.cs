/*
 * Declares late-bound COM dispatch interfaces through which managed code drives objects that live
 * in a COM server: a plugin collection, application preferences, a rectangle, a registered
 * property, a resolution and a row-based element. None of the members has a managed body; the
 * runtime wraps each COM object and turns every call into an IDispatch::Invoke carrying the
 * member's DispId. Several members return a plain object that is really another dispatch pointer
 * or a VARIANT, so callers cast the result to one of these interfaces, or test its type, before
 * they use it.
 */
namespace LyricLib;
/// <summary>
/// ComImport with a Guid means a COM object is cast to this interface by asking it for this
/// interface id; if the Guid does not match what the server exposes, the cast fails.
/// InterfaceIsIDispatch makes every call late-bound, so declaration order carries no meaning and
/// only the DispIds decide which server member runs.
/// </summary>
[System.Runtime.InteropServices.ComImport]
[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
[System.Runtime.InteropServices.Guid("0D7835FA-06A9-4539-B081-4EA2F1B5ADD9")]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
public interface IPluginsProxy
{
    /// <summary>
    /// Declared as a method, so reading the count is a method invoke on DispId 1 rather than a
    /// property get; callers write Count() with parentheses.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(1)]
    int Count();

    /// <summary>
    /// The single argument is marshaled as a BSTR and the result comes back as an IDispatch pointer
    /// wrapped in a runtime callable wrapper; a null pointer arrives as null, so check it before
    /// casting the result to a plugin interface. Which strings the server accepts is decided by the
    /// server, not by this declaration.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
    [System.Runtime.InteropServices.DispId(2)]
    object Plugin([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bProgID_or_Index);

    /// <summary>
    /// Same shape as Plugin but bound to DispId 3, so it performs a separate lookup keyed by the
    /// title string; both return an untyped dispatch object that the caller must cast.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
    [System.Runtime.InteropServices.DispId(3)]
    object PluginByTitle([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bTitle);
}

/// <summary>
/// Groups the boolean preference switches plus one path lookup. Every property here has both a
/// getter and a setter, so each switch can be read and written from managed code.
/// </summary>
[System.Runtime.InteropServices.ComImport]
[System.Runtime.InteropServices.Guid("D687B552-D94E-48EB-BE87-7A5FB3A9CFED")]
[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
public interface IPreferencesProxy
{
    /// <summary>
    /// The property and both accessors carry the same DispId; the runtime tells reads from writes
    /// by the invoke kind, property-get versus property-put. For example, reading PromptToPlay
    /// invokes DispId 1 as a get, and assigning true invokes DispId 1 as a put with one boolean
    /// argument. If the accessor ids ever differ from the property id, one direction calls the
    /// wrong server member.
    /// </summary>
    [System.Runtime.InteropServices.DispId(1)]
    bool PromptToPlay
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        set;
    }

    /// <summary>
    /// Bound to DispId 2; the bool travels as a VARIANT_BOOL inside the dispatch arguments, so only
    /// true or false reaches the server.
    /// </summary>
    [System.Runtime.InteropServices.DispId(2)]
    bool AutoPlay
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        set;
    }

    /// <summary>
    /// DispId 3, read and written the same way as the switches above; changing the number here
    /// silently repoints both accessors.
    /// </summary>
    [System.Runtime.InteropServices.DispId(3)]
    bool ConfirmOverwrite
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        set;
    }

    /// <summary>
    /// DispId 4; like every switch in this interface it has no managed storage, so each read is a
    /// fresh call into the COM object.
    /// </summary>
    [System.Runtime.InteropServices.DispId(4)]
    bool EnableNumberpad
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        set;
    }

    /// <summary>
    /// DispId 5; no value is cached on the managed side, so a write followed by a read makes two
    /// separate dispatch calls.
    /// </summary>
    [System.Runtime.InteropServices.DispId(5)]
    bool ReturnToCanvas
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        set;
    }

    /// <summary>
    /// DispId 6, with the same get and put pairing as the other switches.
    /// </summary>
    [System.Runtime.InteropServices.DispId(6)]
    bool EnableCGUndo
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        set;
    }

    /// <summary>
    /// DispId 7; reads and writes reach the COM object directly with nothing cached in between.
    /// </summary>
    [System.Runtime.InteropServices.DispId(7)]
    bool PreviewMode
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(7)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(7)]
        set;
    }

    /// <summary>
    /// DispId 8 is the last id in the run from 1 upward that the properties use without a gap.
    /// </summary>
    [System.Runtime.InteropServices.DispId(8)]
    bool ExportAllTransitions
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(8)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(8)]
        set;
    }

    /// <summary>
    /// This switch is bound to DispId 10, not 9, because 9 belongs to DefaultPath further down. Ids
    /// need not follow declaration order, but each one must stay unique within the interface.
    /// </summary>
    [System.Runtime.InteropServices.DispId(10)]
    bool ShiftPageMode
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(10)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(10)]
        set;
    }

    /// <summary>
    /// Takes a BSTR argument and returns a BSTR, marshaled back as a managed string; it is a method
    /// invoke on DispId 9, so it sits in the gap between the properties' ids 8 and 10.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    [System.Runtime.InteropServices.DispId(9)]
    string DefaultPath([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string zAssetType);
}

/// <summary>
/// Exposes a rectangle as six integer properties plus a bulk setter. The interface holds no state
/// of its own; every read and write goes to the COM object behind it.
/// </summary>
[System.Runtime.InteropServices.ComImport]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
[System.Runtime.InteropServices.Guid("2012B1F6-D3FE-43BA-B646-7ED12F11C13D")]
[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
public interface IRectProxy
{
    /// <summary>
    /// Width and Height are separate dispatch members from the four edge properties; how the server
    /// relates them to Left, Right, Top and Bottom is decided by the server.
    /// </summary>
    [System.Runtime.InteropServices.DispId(1)]
    int Width
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        set;
    }

    /// <summary>
    /// DispId 2, read and written as a 32-bit int through the same get and put pairing as Width.
    /// </summary>
    [System.Runtime.InteropServices.DispId(2)]
    int Height
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        set;
    }

    /// <summary>
    /// Left and Top are DispIds 3 and 4; each has its own get and put, so moving one edge is a
    /// single dispatch call.
    /// </summary>
    [System.Runtime.InteropServices.DispId(3)]
    int Left
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        set;
    }

    [System.Runtime.InteropServices.DispId(4)]
    int Top
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        set;
    }

    /// <summary>
    /// Right and Bottom use DispIds 5 and 6 and can be written on their own, one call each.
    /// </summary>
    [System.Runtime.InteropServices.DispId(5)]
    int Right
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        set;
    }

    [System.Runtime.InteropServices.DispId(6)]
    int Bottom
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        set;
    }

    /// <summary>
    /// Sets all four edges in one dispatch call, with the arguments in the order left, top, right,
    /// bottom. For example, Set(10, 20, 110, 220) passes left 10, top 20, right 110 and bottom 220;
    /// swapping the middle two still compiles but sends top and right to the wrong slots.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(7)]
    void Set(int Left, int Top, int Right, int Bottom);
}

/// <summary>
/// Describes one registered property: a name, a type code, an option string, a default, a current
/// value and a list of named objects reached through a count and an index.
/// </summary>
[System.Runtime.InteropServices.ComImport]
[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
[System.Runtime.InteropServices.Guid("1C1CABF4-2B14-4273-A666-5B56798D2E05")]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
public interface IRegisteredPropertyProxy
{
    /// <summary>
    /// Typed as object, so it marshals as a VARIANT; the runtime converts it to whichever managed
    /// type matches the variant's contents, and callers should check that type before casting.
    /// </summary>
    [System.Runtime.InteropServices.DispId(1)]
    object Default
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        set;
    }

    /// <summary>
    /// An integer type code; this declaration assigns the numbers no meaning, so the values come
    /// from the server.
    /// </summary>
    [System.Runtime.InteropServices.DispId(2)]
    int Type
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        set;
    }

    /// <summary>
    /// Strings in dispatch calls travel as BSTRs inside VARIANTs and come back as managed strings.
    /// </summary>
    [System.Runtime.InteropServices.DispId(3)]
    string Options
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        set;
    }

    [System.Runtime.InteropServices.DispId(4)]
    string Name
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        set;
    }

    /// <summary>
    /// The lowercase name is kept as declared; binding goes through DispId 5, not the member name.
    /// Like Default, it carries a VARIANT, so any value the server stores can arrive here.
    /// </summary>
    [System.Runtime.InteropServices.DispId(5)]
    object value
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        set;
    }

    /// <summary>
    /// ObjectCount is paired with ObjectName below; use it to bound the index passed there, since
    /// this interface does no range checking.
    /// </summary>
    [System.Runtime.InteropServices.DispId(6)]
    int ObjectCount
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        set;
    }

    /// <summary>
    /// Takes a plain int index and returns the name as a BSTR; whether indexing starts at zero or
    /// one, and what happens out of range, is decided by the server.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
    [System.Runtime.InteropServices.DispId(7)]
    string ObjectName(int p1);
}

/// <summary>
/// Holds display resolution settings as three read-write properties, one VARIANT and two doubles.
/// </summary>
[System.Runtime.InteropServices.ComImport]
[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
[System.Runtime.InteropServices.Guid("6AED1BE0-5660-432B-AF33-32811ED336A6")]
public interface IResolutionProxy
{
    /// <summary>
    /// Size is typed as object, so it arrives as a VARIANT whose contents the server chooses; cast
    /// it only after checking its type.
    /// </summary>
    [System.Runtime.InteropServices.DispId(1)]
    object Size
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        set;
    }

    /// <summary>
    /// AspectRatio and FramesPerSecond are doubles, so fractional values pass through the dispatch
    /// call unchanged.
    /// </summary>
    [System.Runtime.InteropServices.DispId(2)]
    double AspectRatio
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        set;
    }

    /// <summary>
    /// DispId 3; like AspectRatio it is read and written as a double.
    /// </summary>
    [System.Runtime.InteropServices.DispId(3)]
    double FramesPerSecond
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        set;
    }
}

/// <summary>
/// The widest interface here: properties and methods use ids 1 to 15 in one range and ids from
/// 65537 upward in a second range. Both ranges are reached through the same Invoke, so every number
/// must stay exactly as declared.
/// </summary>
[System.Runtime.InteropServices.ComImport]
[System.Runtime.InteropServices.Guid("5ECA3D96-E42D-47B8-BC63-CA35911FC800")]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
public interface IRowBasedElementProxy
{
    /// <summary>
    /// An object-typed property; the value is a VARIANT that may hold a dispatch pointer, which the
    /// caller casts to whatever interface it expects.
    /// </summary>
    [System.Runtime.InteropServices.DispId(1)]
    object LyricProperties
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        set;
    }

    /// <summary>
    /// Another untyped value; a dispatch object returned here can be cast to IRectProxy only if the
    /// server's object supports that interface, otherwise the cast fails.
    /// </summary>
    [System.Runtime.InteropServices.DispId(2)]
    object TemplateRect
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        set;
    }

    /// <summary>
    /// A boolean switch with its own DispId, separate from TemplateRect; setting one does not write
    /// the other through this interface.
    /// </summary>
    [System.Runtime.InteropServices.DispId(3)]
    bool UseTemplateRect
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        set;
    }

    /// <summary>
    /// Background and DBLink below are object-typed, so both pass VARIANTs in either direction.
    /// </summary>
    [System.Runtime.InteropServices.DispId(4)]
    object Background
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        set;
    }

    [System.Runtime.InteropServices.DispId(5)]
    object DBLink
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        set;
    }

    /// <summary>
    /// Width and TextWidth are separate integer members with DispIds 6 and 7.
    /// </summary>
    [System.Runtime.InteropServices.DispId(6)]
    int Width
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        set;
    }

    [System.Runtime.InteropServices.DispId(7)]
    int TextWidth
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(7)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(7)]
        set;
    }

    /// <summary>
    /// Height jumps to DispId 12 because ids 8 to 11 belong to the methods SetActive, NextTemplate,
    /// TextWindow and DisplayCaret declared further down.
    /// </summary>
    [System.Runtime.InteropServices.DispId(12)]
    int Height
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(12)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(12)]
        set;
    }

    /// <summary>
    /// DispId 13, an integer read and written through the same get and put pairing as the other
    /// properties.
    /// </summary>
    [System.Runtime.InteropServices.DispId(13)]
    int Region
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(13)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(13)]
        set;
    }

    /// <summary>
    /// First member in the upper DispId range; Rect, Text, RGBAImage, Image and Node are all
    /// object-typed and so carry VARIANTs.
    /// </summary>
    [System.Runtime.InteropServices.DispId(65537)]
    object Rect
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65537)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65537)]
        set;
    }

    [System.Runtime.InteropServices.DispId(65538)]
    object Text
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65538)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65538)]
        set;
    }

    [System.Runtime.InteropServices.DispId(65539)]
    object RGBAImage
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65539)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65539)]
        set;
    }

    [System.Runtime.InteropServices.DispId(65540)]
    object Image
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65540)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65540)]
        set;
    }

    /// <summary>
    /// Name, Type and UniqueID repeat member names used on other interfaces in this namespace, but
    /// they are bound by their own upper-range ids, so there is no clash.
    /// </summary>
    [System.Runtime.InteropServices.DispId(65541)]
    string Name
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65541)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65541)]
        set;
    }

    [System.Runtime.InteropServices.DispId(65542)]
    bool AntiAlias
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65542)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65542)]
        set;
    }

    /// <summary>
    /// This Type is an int at DispId 65543, unrelated to the Type at DispId 2 on
    /// IRegisteredPropertyProxy.
    /// </summary>
    [System.Runtime.InteropServices.DispId(65543)]
    int Type
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65543)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65543)]
        set;
    }

    [System.Runtime.InteropServices.DispId(65544)]
    object Node
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65544)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65544)]
        set;
    }

    /// <summary>
    /// A string travels as a BSTR; nothing in this interface checks that the value is unique.
    /// </summary>
    [System.Runtime.InteropServices.DispId(65545)]
    string UniqueID
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65545)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65545)]
        set;
    }

    /// <summary>
    /// Continuous is the last upper-range property at 65546; the methods continue the same range
    /// from 65547.
    /// </summary>
    [System.Runtime.InteropServices.DispId(65546)]
    bool Continuous
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65546)]
        get;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(65546)]
        set;
    }

    /// <summary>
    /// Takes no arguments and returns nothing; any effect happens inside the COM object.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(8)]
    void SetActive();

    /// <summary>
    /// Returns an IDispatch pointer as object; a null result arrives as null, so check it before
    /// casting it to another element interface.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
    [System.Runtime.InteropServices.DispId(9)]
    object NextTemplate();

    /// <summary>
    /// Also returns an untyped dispatch object that the caller must cast to the interface it needs.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
    [System.Runtime.InteropServices.DispId(10)]
    object TextWindow();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(11)]
    void DisplayCaret();

    /// <summary>
    /// Returns a bool from a method invoke on DispId 14, so callers write IsEmpty() as a call, not
    /// a property read.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(14)]
    bool IsEmpty();

    /// <summary>
    /// The source argument is declared with UnmanagedType.Struct, which marshals a managed object
    /// as a VARIANT, so a dispatch object or a plain value can be passed.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(15)]
    bool CopyContents([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object varSrcTemplate);

    /// <summary>
    /// Four ints in declaration order p1 to p4; the parameter names carry no meaning here, so keep
    /// the argument order the server expects.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(65547)]
    void ClipRect(int p1, int p2, int p3, int p4);

    /// <summary>
    /// Takes one string as a BSTR and returns a dispatch object, or null, that the caller must
    /// cast.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
    [System.Runtime.InteropServices.DispId(65548)]
    object Properties([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string p1);

    /// <summary>
    /// Three ints and a bool go out, and a bool comes back, as a VARIANT_BOOL.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(65549)]
    bool Move(int p1, int p2, int p3, bool p4);

    /// <summary>
    /// No arguments and no result; a method invoke on DispId 65550.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(65550)]
    void Update();

    /// <summary>
    /// Like CopyContents, the single argument is a VARIANT built from whatever object the caller
    /// passes; the bool result is the method's return value.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(65551)]
    bool LoadFromURL([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object p1);

    /// <summary>
    /// Same calling shape as LoadFromURL: one VARIANT in, one bool out, bound to DispId 65552.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [System.Runtime.InteropServices.DispId(65552)]
    bool ThumbnailImage([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object p1);

    /// <summary>
    /// Returns an IDispatch pointer as an untyped object; the caller decides which interface to
    /// cast it to.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IDispatch)]
    [System.Runtime.InteropServices.DispId(65553)]
    object RetrieveDispatchMap();
}
