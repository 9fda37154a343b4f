using System;
using System.Collections.Generic;
using System.Configuration;

using Renlerix.Playlist;
using Renlerix.Utility.Options;

namespace Renlerix.Isq.Plugin.IngestPlugin
{
    /// <summary>
    /// Switches the ingest plugins between online and offline mode and hands ingest data to the
    /// plugin that can take it. Plugins that are always on stay enabled in offline mode.
    /// </summary>
    public class IngestPluginManager
    {
        /// <summary>
        /// The name of the plugin that ingest data goes to first.
        /// </summary>
        public const string sPrimaryIngestPluginName = "iSQ Native Ingest";

        private List<IIngestPlugin> mPlugins;
        public List<IIngestPlugin> Plugins
        {
            get { return mPlugins; }
        }

        /// <summary>
        /// Offline mode is on while a plugin that may be switched off is disabled.
        /// </summary>
        public bool OfflineModeEnabled
        {
            get { return mPlugins.Exists(plugin => !plugin.AlwaysOn && !plugin.Enabled); }
        }

        /// <summary>
        /// Whether ingest may be switched off (appSetting "OfflineModeAllowed").
        /// </summary>
        public bool OfflineModeAllowed
        {
            get
            {
                bool allowed;
                return bool.TryParse(ConfigurationManager.AppSettings["OfflineModeAllowed"], out allowed) && allowed;
            }
        }

        /// <summary>
        /// The plugins start disabled; the manager starts them online.
        /// </summary>
        public IngestPluginManager(List<IIngestPlugin> plugins)
        {
            mPlugins = plugins;
            foreach (IIngestPlugin plugin in mPlugins)
            {
                plugin.Enabled = true;
            }
        }

        /// <summary>
        /// Goes online or offline. Going online tells each plugin how many rundowns follow before
        /// it is enabled, since an enabled plugin may ask for them at once.
        /// </summary>
        public void EnableAllPlugins(bool enabled, int numRundowns)
        {
            foreach (IIngestPlugin plugin in mPlugins)
            {
                if (enabled)
                    plugin.WaitForMultipleRundowns(numRundowns);

                if (!plugin.AlwaysOn)
                    plugin.Enabled = enabled;
            }
        }

        /// <summary>
        /// Ingests through the primary plugin when asked and it can take the data, otherwise
        /// through the first enabled plugin that can. Null when no plugin can.
        /// </summary>
        public object IngestData(object playlist, IPlaylistItem playlistItem, Dictionary<string, OptionCollection> optionData, bool usePrimary)
        {
            IIngestPlugin chosen = null;
            if (usePrimary)
                chosen = mPlugins.Find(plugin => plugin.Name == sPrimaryIngestPluginName && plugin.CanIngestData(playlist));

            if (chosen == null)
                chosen = mPlugins.Find(plugin => plugin.Enabled && plugin.CanIngestData(playlist));

            return chosen == null ? null : chosen.IngestData(playlist, playlistItem, optionData);
        }
    }
}
