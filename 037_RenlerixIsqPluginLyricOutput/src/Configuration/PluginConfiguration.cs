/*
 * Gives the plugin one shared, typed settings object on top of the generic Configuration base,
 * with keys from the Settings enum. Each property reads its key through GetSetting with a default
 * constant and writes it through SetSetting. The single instance is built by a static initializer,
 * and its constructor sets the file path, loads and then saves. Load reads the flat format first,
 * and only if the file's version is old enough does it import values from the older keyed layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Star.SettingsXpress;
using Renlerix.Isq.Plugin.LyricOutput.Macros;
using Renlerix.Isq.Utilities.Configuration;

namespace Renlerix.Isq.Plugin.LyricOutput.Configuration
{
	public class PluginConfiguration : Renlerix.Isq.Utilities.Configuration.Configuration<PluginConfiguration.Settings>
	{
		#region Defaults

		/// <summary>
		/// The legacy import in Load passes these same literal values as its own fallbacks, so a
		/// change here should be made there as well.
		/// </summary>
		private const Boolean Default_General_ClearClipOnStop = false;
		private const Boolean Default_General_KillLyricOnStart = false;
		private const Int32 Default_General_LyricPollInterval = 100;

		private const Boolean Default_CrashRecovery_AutoRestart = false;
		private const Int32 Default_CrashRecovery_RestartAttempts = 3;
		private const Int32 Default_CrashRecovery_RestartDelay = 7;
		private const Int32 Default_CrashRecovery_RestartGraceTime = 10;
		private const Int32 Default_CrashRecovery_RestartInterval = 3;

		private const Boolean Default_Macros_Supported = false;
		/// <summary>
		/// This static field is declared above sInstance, so it is set before the constructor's
		/// Load and Save run; moving sInstance above it would leave it null during that call.
		/// </summary>
		private static LyricMacroGroups Default_Macros_GroupList = new LyricMacroGroups(new List<Utilities.Macros.MacroGroup>());

		private const Boolean Default_LyricPro_StopAllItems = false;
		private const Boolean Default_LyricPro_EffectOutOnStop = false;
		private const Boolean Default_LyricPro_OnlyDisplayVisibleTransition = false;
		private const Boolean Default_LyricPro_PreventLoadsOnEffectIn = false;
		
		private const Boolean Default_LogicalFrameBuffer_ShowInConfigurationUI = false;
		private const Boolean Default_LogicalFrameBuffer_MessageLoadStopwatch = false;
		private const Boolean Default_LogicalFrameBuffer_LogSceneSnapshots = false;

		private const Boolean Default_LyricInterface_ShowInConfigurationUI = false;
		private const Boolean Default_LyricInterface_StatusViaEvents = false;
		private const Boolean Default_LyricInterface_LogEvents = false;
		private const Int32 Default_LyricInterface_WaitOneTimeout = 5000;

		#endregion

		#region Settings

		/// <summary>
		/// One member per stored value. Internal_ApplicationPath and LyricInterface_SpecificStop
		/// have no Default_ constant; their getters pass a literal default instead.
		/// </summary>
		public enum Settings
		{
			Internal_ApplicationPath,

			General_ClearClipOnStop,
			General_KillLyricOnStart,
			General_LyricPollInterval,

			CrashRecovery_AutoRestart,
			CrashRecovery_RestartAttempts,
			CrashRecovery_RestartDelay,
			CrashRecovery_RestartGraceTime,
			CrashRecovery_RestartInterval,

			Macros_Supported,
			Macros_GroupList,

			LyricPro_StopAllItems,
			LyricPro_EffectOutOnStop,
			LyricPro_OnlyDisplayVisibleTransition,
			LyricPro_PreventLoadsOnEffectIn,

			LogicalFrameBuffer_ShowInConfigurationUI,
			LogicalFrameBuffer_MessageLoadStopwatch,
			LogicalFrameBuffer_LogSceneSnapshots,

			LyricInterface_ShowInConfigurationUI,
			LyricInterface_StatusViaEvents,
			LyricInterface_LogEvents,
			LyricInterface_WaitOneTimeout,
			LyricInterface_SpecificStop,
		}

		#endregion

		#region Create

		/// <summary>
		/// Created once, when the type is first initialised; every caller of Instance shares it and
		/// sees the same loaded values.
		/// </summary>
		private static PluginConfiguration sInstance = new PluginConfiguration();
		public static PluginConfiguration Instance
		{
		  get { return sInstance; }
		}
	  
		#endregion

		#region Properties

		/// <summary>
		/// Internal to the plugin assembly; reads as an empty string until something sets it.
		/// </summary>
		internal String Internal_ApplicationPath
		{
			get { return base.GetSetting(Settings.Internal_ApplicationPath, ""); }
			set { base.SetSetting(Settings.Internal_ApplicationPath, value); }
		}

		public Boolean General_ClearClipOnStop
		{
			get { return base.GetSetting(Settings.General_ClearClipOnStop, Default_General_ClearClipOnStop); }
			set { base.SetSetting(Settings.General_ClearClipOnStop, value); }
		}
		public Boolean General_KillLyricOnStart
		{
			get { return base.GetSetting(Settings.General_KillLyricOnStart, Default_General_KillLyricOnStart); }
			set { base.SetSetting(Settings.General_KillLyricOnStart, value); }
		}
		public Int32 General_LyricPollInterval
		{
			get { return base.GetSetting(Settings.General_LyricPollInterval, Default_General_LyricPollInterval); }
			set { base.SetSetting(Settings.General_LyricPollInterval, value); }
		}

		public Boolean CrashRecovery_AutoRestart
		{
			get { return base.GetSetting(Settings.CrashRecovery_AutoRestart, Default_CrashRecovery_AutoRestart); }
			set { base.SetSetting(Settings.CrashRecovery_AutoRestart, value); }
		}
		public Int32 CrashRecovery_RestartAttempts
		{
			get { return base.GetSetting(Settings.CrashRecovery_RestartAttempts, Default_CrashRecovery_RestartAttempts); }
			set { base.SetSetting(Settings.CrashRecovery_RestartAttempts, value); }
		}
		public Int32 CrashRecovery_RestartDelay
		{
			get { return base.GetSetting(Settings.CrashRecovery_RestartDelay, Default_CrashRecovery_RestartDelay); }
			set { base.SetSetting(Settings.CrashRecovery_RestartDelay, value); }
		}
		public Int32 CrashRecovery_RestartGraceTime
		{
			get { return base.GetSetting(Settings.CrashRecovery_RestartGraceTime, Default_CrashRecovery_RestartGraceTime); }
			set { base.SetSetting(Settings.CrashRecovery_RestartGraceTime, value); }
		}
		public Int32 CrashRecovery_RestartInterval
		{
			get { return base.GetSetting(Settings.CrashRecovery_RestartInterval, Default_CrashRecovery_RestartInterval); }
			set { base.SetSetting(Settings.CrashRecovery_RestartInterval, value); }
		}

		public Boolean Macros_Supported
		{
			get { return base.GetSetting(Settings.Macros_Supported, Default_Macros_Supported); }
			set { base.SetSetting(Settings.Macros_Supported, value); }
		}
		public LyricMacroGroups Macros_GroupList
		{
			get { return base.GetSetting(Settings.Macros_GroupList, Default_Macros_GroupList); }
			set { base.SetSetting(Settings.Macros_GroupList, value); }
		}

		public Boolean LyricPro_StopAllItems
		{
			get { return base.GetSetting(Settings.LyricPro_StopAllItems, Default_LyricPro_StopAllItems); }
			set { base.SetSetting(Settings.LyricPro_StopAllItems, value); }
		}
		public Boolean LyricPro_EffectOutOnStop
		{
			get { return base.GetSetting(Settings.LyricPro_EffectOutOnStop, Default_LyricPro_EffectOutOnStop); }
			set { base.SetSetting(Settings.LyricPro_EffectOutOnStop, value); }
		}
		public Boolean LyricPro_OnlyDisplayVisibleTransition
		{
			get { return base.GetSetting(Settings.LyricPro_OnlyDisplayVisibleTransition, Default_LyricPro_OnlyDisplayVisibleTransition); }
			set { base.SetSetting(Settings.LyricPro_OnlyDisplayVisibleTransition, value); }
		}
		public Boolean LyricPro_PreventLoadsOnEffectIn
		{
			get { return base.GetSetting(Settings.LyricPro_PreventLoadsOnEffectIn, Default_LyricPro_PreventLoadsOnEffectIn); }
			set { base.SetSetting(Settings.LyricPro_PreventLoadsOnEffectIn, value); }
		}

		public Boolean LogicalFrameBuffer_ShowInConfigurationUI
		{
			get { return base.GetSetting(Settings.LogicalFrameBuffer_ShowInConfigurationUI, Default_LogicalFrameBuffer_ShowInConfigurationUI); }
			set { base.SetSetting(Settings.LogicalFrameBuffer_ShowInConfigurationUI, value); }
		}
		public Boolean LogicalFrameBuffer_LogSceneSnapshots
		{
			get { return base.GetSetting(Settings.LogicalFrameBuffer_LogSceneSnapshots, Default_LogicalFrameBuffer_LogSceneSnapshots); }
			set { base.SetSetting(Settings.LogicalFrameBuffer_LogSceneSnapshots, value); }
		}
		public Boolean LogicalFrameBuffer_MessageLoadStopwatch
		{
			get { return base.GetSetting(Settings.LogicalFrameBuffer_MessageLoadStopwatch, Default_LogicalFrameBuffer_MessageLoadStopwatch); }
			set { base.SetSetting(Settings.LogicalFrameBuffer_MessageLoadStopwatch, value); }
		}

		public Boolean LyricInterface_ShowInConfigurationUI
		{
			get { return base.GetSetting(Settings.LyricInterface_ShowInConfigurationUI, Default_LyricInterface_ShowInConfigurationUI); }
			set { base.SetSetting(Settings.LyricInterface_ShowInConfigurationUI, value); }
		}
		public Boolean LyricInterface_StatusViaEvents
		{
			get { return base.GetSetting(Settings.LyricInterface_StatusViaEvents, Default_LyricInterface_StatusViaEvents); }
			set { base.SetSetting(Settings.LyricInterface_StatusViaEvents, value); }
		}
		public Boolean LyricInterface_LogEvents
		{
			get { return base.GetSetting(Settings.LyricInterface_LogEvents, Default_LyricInterface_LogEvents); }
			set { base.SetSetting(Settings.LyricInterface_LogEvents, value); }
		}
		public Int32 LyricInterface_WaitOneTimeout
		{
			get { return base.GetSetting(Settings.LyricInterface_WaitOneTimeout, Default_LyricInterface_WaitOneTimeout); }
			set { base.SetSetting(Settings.LyricInterface_WaitOneTimeout, value); }
		}
		/// <summary>
		/// Defaults to true inline, unlike the other flags, which default to false through their
		/// constants.
		/// </summary>
		public Boolean LyricInterface_SpecificStop
		{
			get { return base.GetSetting(Settings.LyricInterface_SpecificStop, true); }
			set { base.SetSetting(Settings.LyricInterface_SpecificStop, value); }
		}

		#endregion

		/// <summary>
		/// Load then Save rewrites the file straight away, so settings imported from an old file
		/// are kept in the current flat format from then on.
		/// </summary>
		private PluginConfiguration()
			: base(true)
		{
			// The file sits in a plugins folder beside the host executable, e.g.
			// "<startup>\Plugins\iSQLyricPlugin.cfg".
			FileName = Application.StartupPath + Path.DirectorySeparatorChar + "Plugins" + Path.DirectorySeparatorChar + "iSQLyricPlugin.cfg";

			Load();
			Save();
		}

		#region Load / Save

		/// <summary>
		/// Returns the flat load's result, unless the legacy branch runs; that branch sets success
		/// to true even if the flat load failed.
		/// </summary>
		public override bool Load()
		{
			// The flat load runs first so that Version holds the version of the file just read
			// before the legacy check below.
			Boolean success = Load(Formats.Flat);
			//legacy support...

			if (Version < new Version(2, 0, 21, 38) && Version.Major != 0)
			{
				// Opens the same file name through SettingsXpress and reads the old
				// "LyricTargetPlugin" subkey, whose key names differ from the enum names used
				// here.
				SettingsFile.Create(FileName);
				SettingsKey key = SettingsFile.Settings.CreateSubKey("LyricTargetPlugin");

				// Each assignment goes through the property setter, so the old value is stored
				// under the new key and written out in flat form by the Save that follows in the
				// constructor.
				General_ClearClipOnStop = key.GetSetting("ClearClipOnStop", false);
				General_KillLyricOnStart = key.GetSetting("KillLyricOnStart", false);
				General_LyricPollInterval = key.GetSetting("LyricPollInterval", 100);

				CrashRecovery_AutoRestart = key.GetSetting("AutoRestartLyric", false);
				CrashRecovery_RestartAttempts = key.GetSetting("LyricRestartAttempts", 3);
				CrashRecovery_RestartDelay = key.GetSetting("LyricRestartDelay", 7);
				CrashRecovery_RestartGraceTime = key.GetSetting("LyricRestartGraceTime", 10);
				CrashRecovery_RestartInterval = key.GetSetting("LyricRestartInterval", 3);

				Macros_Supported = key.GetSetting("MacroSupport", false);
				// A missing key yields an empty string, which is passed to FlatDeserialize.
				// Because of the "as" cast, any result that is not a LyricMacroGroups is stored as
				// null.
				String macroString = key.GetSetting("MacroGroupList", "");
				LyricMacroGroups macroGroups = new LyricMacroGroups();
				Macros_GroupList = macroGroups.FlatDeserialize(macroString) as LyricMacroGroups;

				// The old layout has no keys for EffectOutOnStop, PreventLoadsOnEffectIn,
				// LogSceneSnapshots or SpecificStop, so those keep whatever the flat load
				// produced.
				LyricPro_StopAllItems = key.GetSetting("StopAllItems", false);
				LyricPro_OnlyDisplayVisibleTransition = key.GetSetting("OnlyDisplayVisibleTransition", false);

				// Both ShowInConfigurationUI flags, this one and
				// LyricInterface_ShowInConfigurationUI below, are read from the same old key
				// "DebugShowInConfig".
				LogicalFrameBuffer_ShowInConfigurationUI = key.GetSetting("DebugShowInConfig", false);
				LogicalFrameBuffer_MessageLoadStopwatch = key.GetSetting("DebugLoadStopwatch", false);

				LyricInterface_ShowInConfigurationUI = key.GetSetting("DebugShowInConfig", false);
				LyricInterface_StatusViaEvents = key.GetSetting("DebugStatusByEvents", false);
				LyricInterface_LogEvents = key.GetSetting("DebugLogEvents", false);
				LyricInterface_WaitOneTimeout = key.GetSetting("DebugWaitOneTimeout", 5000);

				success = true;
			}

			return success;
		}

		#endregion
	}
}
