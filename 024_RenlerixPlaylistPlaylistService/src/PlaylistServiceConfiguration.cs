using System;
using System.IO;
using System.Windows.Forms;
using Star.SettingsXpress;
using System.Threading;
using Renlerix.Isq.Utilities.Configuration;

namespace Renlerix.Playlist.PlaylistService
{
    public class PlaylistServiceConfiguration : Configuration<PlaylistServiceConfiguration.Settings>
    {
        /// <summary>
        /// The only default held as a named constant; every other property passes a literal to
        /// GetSetting.
        /// </summary>
        private const bool DefaultIsTwoStageTakeEnabled = false;
        /// <summary>
        /// Each member is the key passed to GetSetting and SetSetting by the property of the same
        /// name.
        /// </summary>
        public enum Settings
        {
            PlaylistCursor_ShowInConfigurationUI,
            PlaylistCursor_MaintainCursorHistory,
            TargetPoller_ShowInConfigurationUI,
            TargetPoller_EventPollingFrequency,
            TargetPoller_IntervalPollingFrequency,
            TargetPoller_UseEventBasedPolling,
            TargetPoller_ThreadPriority,
            IsTwoStageTakeEnabled
        };
        /// <summary>
        /// Created by the static initializer, so the file is read and written before Instance is
        /// first used.
        /// </summary>
        private static PlaylistServiceConfiguration sInstance = new PlaylistServiceConfiguration();
        public static PlaylistServiceConfiguration Instance { get { return sInstance; } }

        public PlaylistServiceConfiguration() : base(true)
        {
            FileName = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + "iSQService.cfg";
            // Load runs before Save, so the values written are the existing or migrated ones
            // rather than bare defaults.
            Load();
            Save(); // Make sure configuration file exists with default values...
        }

        public bool IsTwoStageTakeEnabled
        {
            get { return GetSetting(Settings.IsTwoStageTakeEnabled, DefaultIsTwoStageTakeEnabled); }
            set { SetSetting(Settings.IsTwoStageTakeEnabled, value); }
        }

        /// <summary>
        /// The setter is private, so only the migration in Load writes this value.
        /// </summary>
        public bool PlaylistCursor_ShowInConfigurationUI
        {
            get { return GetSetting(Settings.PlaylistCursor_ShowInConfigurationUI, false); }
            private set { SetSetting(Settings.PlaylistCursor_ShowInConfigurationUI, value); }
        }

        public bool PlaylistCursor_MaintainCursorHistory
        {
            get { return GetSetting(Settings.PlaylistCursor_MaintainCursorHistory, true); }
            set { SetSetting(Settings.PlaylistCursor_MaintainCursorHistory, value); }
        }

        public int TargetPoller_EventPollingFrequency
        {
            get { return GetSetting(Settings.TargetPoller_EventPollingFrequency, 5000); }
            set { SetSetting(Settings.TargetPoller_EventPollingFrequency, value); }
        }

        public int TargetPoller_IntervalPollingFrequency
        {
            get { return GetSetting(Settings.TargetPoller_IntervalPollingFrequency, 50); }
            set { SetSetting(Settings.TargetPoller_IntervalPollingFrequency, value); }
        }

        /// <summary>
        /// The setter is private, so only the migration in Load writes this value.
        /// </summary>
        public bool TargetPoller_ShowInConfigurationUI
        {
            get { return GetSetting(Settings.TargetPoller_ShowInConfigurationUI, false); }
            private set { SetSetting(Settings.TargetPoller_ShowInConfigurationUI, value); }
        }

        public ThreadPriority TargetPoller_ThreadPriority
        {
            get { return GetSetting(Settings.TargetPoller_ThreadPriority, ThreadPriority.Normal); }
            set { SetSetting(Settings.TargetPoller_ThreadPriority, value); }
        }

        public bool TargetPoller_UseEventBasedPolling
        {
            get { return GetSetting(Settings.TargetPoller_UseEventBasedPolling, true); }
            set { SetSetting(Settings.TargetPoller_UseEventBasedPolling, value); }
        }

        public override bool Load()
        {
            // new Version throws if ProductVersion is not in dotted version form.
            var ourProductVersion = new Version(System.Windows.Forms.Application.ProductVersion);
            // If either the loaded Version or the product version has major number 0, Load returns
            // true right after this, dropping this result and skipping both migrations.
            var resultOfBaseLoad = base.Load(Formats.Xml);

            // Don't handle backward compatibility in the following cases...
            if (Version.Major == 0 || ourProductVersion.Major == 0) return true;

            // SettingsXpress-to-XMLSerializer Conversion
            if (Version < new Version(2, 0, 21, 38))
            {
                // Points SettingsXpress at config.xml in the startup folder, the source for the
                // values copied below.
                SettingsFile.Create(System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + "config.xml");

                // #1 and #2
                var debugKey = SettingsFile.Settings.CreateSubKey("Debug");
                // Each GetSetting fallback equals the matching property default, so keys missing
                // from the old file keep today's defaults.
                var debugKey_PlaylistCursor = debugKey.CreateSubKey("PlaylistCursor");
                PlaylistCursor_ShowInConfigurationUI = debugKey_PlaylistCursor.GetSetting("ShowInConfigurationUI", false);
                PlaylistCursor_MaintainCursorHistory = debugKey_PlaylistCursor.GetSetting("MaintainCursorHistory", true);
                // #3
                var debugKey_TargetPoller = debugKey.CreateSubKey("TargetPoller");
                TargetPoller_ShowInConfigurationUI = debugKey_TargetPoller.GetSetting("ShowInConfigurationUI", false);
                TargetPoller_UseEventBasedPolling = debugKey_TargetPoller.GetSetting("UseEventBasedPolling", true);
                TargetPoller_IntervalPollingFrequency = debugKey_TargetPoller.GetSetting("IntervalPollingFrequency", 50);
                TargetPoller_EventPollingFrequency = debugKey_TargetPoller.GetSetting("EventPollingFrequency", 5000);
                // The priority is stored as a name; Enum.Parse throws on an unknown or differently
                // cased name, and the catch falls back to Normal.
                try { var threadPriorityAsString = debugKey_TargetPoller.GetSetting("ThreadPriority", ThreadPriority.Normal.ToString()); TargetPoller_ThreadPriority = (ThreadPriority)Enum.Parse(typeof(ThreadPriority), threadPriorityAsString); }
                catch { TargetPoller_ThreadPriority = ThreadPriority.Normal; }

                // Remember to update version...
                resultOfBaseLoad = true;
            }

            // Change to defaults for versions <= 2.0.22.0...
            if (Version < new Version(2, 0, 23, 0) && ourProductVersion >= new Version(2, 0, 23, 0))
            {
                TargetPoller_UseEventBasedPolling = true;
                TargetPoller_EventPollingFrequency = 5000;
                PlaylistCursor_MaintainCursorHistory = true;
            }

            // The base result, unless the first migration ran, which forces true whatever the base
            // load returned.
            return resultOfBaseLoad;
        }

        /// <summary>
        /// Saves in the XML format that Load reads.
        /// </summary>
        public override bool Save()
        {
            return Save(Formats.Xml, false);
        }
    }
}
