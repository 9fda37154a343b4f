// The LyricLib interfaces the plugin calls that the imported files lack. Written from their callers
// (037 LogicalFrameBuffer, LyricInterface) as plain managed interfaces: the type library's IIDs and
// DispIds are not known here, so they carry no ComImport, Guid or DispId.
namespace LyricLib
{
    using System;

    public interface ITransitionProxy
    {
        string Name { get; }
        void Activate();
    }

    public interface ICustPropsProxy
    {
        object GetValue(string name);
        void SetValue(string name, object value);
    }

    public interface IFBEffectProxy
    {
        int Duration { set; }
        string Direction { set; }
    }

    public interface ILyricServer
    {
        object GetLyric();
        void Shutdown();
    }

    public interface _ILyricServerEvents_Event
    {
        event _ILyricServerEvents_EventEventHandler Event;
        event _ILyricServerEvents_EventExEventHandler EventEx;
        event _ILyricServerEvents_StatusEventHandler Status;
        event _ILyricServerEvents_TransitionEventEventHandler TransitionEvent;
        event _ILyricServerEvents_FrameEventEventHandler FrameEvent;
    }

    /// <summary>Base interfaces of EventProxyClass; nothing calls through them.</summary>
    public interface IEventProxy { }
    public interface EventProxy : IEventProxy { }
}
