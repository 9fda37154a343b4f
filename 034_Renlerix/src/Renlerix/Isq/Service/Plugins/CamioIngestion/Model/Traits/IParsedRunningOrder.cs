using System;
using System.Collections.Generic;
using Renlerix.Playlist;

namespace Renlerix.Isq.Service.Plugins.CamioIngestion.Model.Traits
{
    /// <summary>
    /// A running order whose BMML has been translated into playlists.
    /// </summary>
    public interface IParsedRunningOrder : IParseableRunningOrder
    {
        string Name { get; }

        IEnumerable<IPlaylist> Playlists { get; }

        DateTime TimeParsed { get; }
    }
}
