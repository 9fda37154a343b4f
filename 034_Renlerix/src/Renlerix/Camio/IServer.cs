using System;

namespace Renlerix.Camio
{
    /// <summary>
    /// A listener that frames the text it receives by end tags and hands on each message.
    /// </summary>
    public interface IServer
    {
        event Action<ISocketData> MessageReceived;

        void AddEndTag(string theTag);

        void Start();

        void Stop();
    }
}
