/*
 * Holds a parsed running order's BMML text, name, playlists and parse time, and routes visitors to
 * VisitRunningOrder; unlike the empty variant, it has no restore check.
 */
using System;
using System.Collections.Generic;
using Renlerix.Isq.Service.Plugins.CamioIngestion.Model.Traits;
using Renlerix.Playlist;

namespace Renlerix.Isq.Service.Plugins.CamioIngestion.Model
{
    public class RunningOrder : IParsedRunningOrder
    {
        public string Bmml { get; set; }
        public string Name { get; set; }
        public IEnumerable<IPlaylist> Playlists { get; set; }
        public DateTime TimeParsed { get; set; }
        public T Accept<T>(IParseableRunningOrderVisitor<T> visitor)
        {
            return visitor.VisitRunningOrder(this);
        }
    }
}
