/*
 * Keeps the latest health status of each plugin, keyed by plugin name. The constructor subscribes
 * to each plugin's change event, then reads each plugin's current report, then enables updates.
 * Afterwards, events replace or add entries and bump a version counter that callers can poll to
 * notice changes. Queries return null or copied arrays rather than the live dictionary.
 */
using System;
using System.Collections.Generic;
using Renlerix.Isq.HealthStatusLib;
using Renlerix.Isq.Plugin;

namespace Renlerix.Playlist.PlaylistService
{
	public class HealthMonitoringSystem
	{
        #region Instantiation
		public HealthMonitoringSystem(List<IISQPlugin> plugins)
		{
			if (plugins == null)
			{
				throw new System.ArgumentNullException("plugins", "List of plug-ins cannot be null");
			}

			mHMSResultsVersion = 0;
			// Must run before ScrapePlugins, because it creates the dictionary that ScrapePlugins
			// clears and fills.
			RegisterPluginEvents(plugins);
			ScrapePlugins(plugins);
			mEnabled = true;
		}

		private void ScrapePlugins(List<IISQPlugin> plugins)
		{
			mPluginStatuses.Clear();
			foreach (IISQPlugin aPlugin in plugins)
			{
				// Dictionary.Add throws if two plugins share a name.
				mPluginStatuses.Add(aPlugin.Name, aPlugin.HealthReport);
			}
		}

		private void RegisterPluginEvents(List<IISQPlugin> plugins)
		{
			mPluginStatuses = new Dictionary<string, HealthStatus>();
			foreach (IISQPlugin aPlugin in plugins)
			{
				aPlugin.HealthStatusChanged += new HealthStatusChangedDelegate(plugin_HealthStatusChanged);
			}
		}

        #endregion

		public HealthStatus GetHealthStatus(string pluginName)
		{
			if (mPluginStatuses.ContainsKey(pluginName))
			{
				return mPluginStatuses[pluginName];
			}
			return null;
		}

		public HealthStatus[] GetHealthStatusBySystem(HealthStatus.SystemName systemName)
		{
			List<HealthStatus> aStatuses = new List<HealthStatus>();
			foreach (HealthStatus aHealthStatus in mPluginStatuses.Values)
			{
				if (aHealthStatus.SystemGroupName == systemName)
				{
					aStatuses.Add(aHealthStatus);
				}
			}
			return aStatuses.ToArray();
		}

		public HealthStatus[] GetAllHealthStatus()
		{
			List<HealthStatus> aStatuses = new List<HealthStatus>();
			foreach (HealthStatus aHealthStatus in mPluginStatuses.Values)
			{
				aStatuses.Add(aHealthStatus);
			}
			return aStatuses.ToArray();
		}
		
		private void plugin_HealthStatusChanged(IISQPlugin source, HealthStatus newStatus)
		{
			// While disabled, including for events raised during construction before mEnabled is
			// set, changes are dropped and the version does not move.
			if (!mEnabled)
			{
				return;
			}

			if (mPluginStatuses.ContainsKey(source.Name))
			{
				mPluginStatuses[source.Name] = newStatus;
			}
			else
			{
				mPluginStatuses.Add(source.Name, newStatus);
			}
			// Counts accepted changes only; the initial scrape leaves it at 0.
			mHMSResultsVersion++;
		}

		public bool Enabled
		{
			get
			{
				return mEnabled;
			}
			set
			{
				mEnabled = value;
			}
		}

		public int StatusVersion
		{
			get
			{
				return mHMSResultsVersion;
			}
		}


		private bool mEnabled;
		private Dictionary<string, HealthStatus> mPluginStatuses;
		private int mHMSResultsVersion;
	}
}
