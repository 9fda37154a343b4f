/*
 * Represents a parsed running order with no content. Visitors reach it through
 * VisitEmptyRunningOrder, and CanRestore reports whether the configured delay has passed since
 * parsing.
 */
using System;
using System.Collections.Generic;
using Renlerix.Isq.Service.Plugins.CamioIngestion.Configuration;
using Renlerix.Isq.Service.Plugins.CamioIngestion.Model.Traits;
using Renlerix.Playlist;

namespace Renlerix.Isq.Service.Plugins.CamioIngestion.Model
{
    public class EmptyRunningOrder : IParsedRunningOrder, IRestorableRunningOrder
    {
        public string Bmml { get; set; }
        public string Name { get; set; }
        public IEnumerable<IPlaylist> Playlists { get; set; }
        public DateTime TimeParsed { get; set; }
        public T Accept<T>(IParseableRunningOrderVisitor<T> visitor)
        {
            return visitor.VisitEmptyRunningOrder(this);
        }
        public bool CanRestore()
        {
            int timeout = PluginConfiguration.Instance.General_EmptyRunningOrderDelayTimeout;
            var timeoutSpan = TimeSpan.FromSeconds(timeout);
            var timeElapsedSinceParsed = DateTime.Now.Subtract(TimeParsed);
            // The check uses local time and a strict comparison. With a 30 second timeout, parsing
            // 31 seconds ago gives true and exactly 30 seconds gives false.
            return timeElapsedSinceParsed > timeoutSpan;
        }
    }
}
