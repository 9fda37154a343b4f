/*
 * Read-only descriptor naming one stream, its type and its hosting system; GetStreamInfo returns
 * an empty StreamInfo when lookup fails.
 */
using System;
using System.Runtime.InteropServices;

namespace Renlerix.Solsavel.Shared.PublicStreams
{
    [Guid("A8B60ED8-A155-4f35-8FB2-809E5807C643")]
    public interface IStreamInfo
    {
        string ID
        {
            get;
        }
        string Name
        {
            get;
        }
        StreamType Type
        {
            get;
        }
        string SystemID
        {
            get;
        }
        string SystemName
        {
            get;
        }
    }
}
