/*
 * Typed settings of the CAMIO ingest plugin, built on the shared Configuration base and keyed by
 * the Settings enum. Each property reads its key through GetSetting with a constant default and
 * writes it with SetSetting. Only one instance exists, built when the type is initialized. Its
 * constructor points the base at the plugin's .cfg file, then loads and saves it.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Renlerix.Isq.Service.Plugins.CamioIngestion.Configuration
{
	/// <summary>
	/// The CAMIO ingest plugin's settings, kept in a flat file beside the service in its plugins
	/// folder.
	/// </summary>
	public class PluginConfiguration : Renlerix.Isq.Utilities.Configuration.Configuration<PluginConfiguration.Settings>
	{
		#region Defaults

		/// <summary>
		/// These defaults are passed to GetSetting with each key: empty running-order updates are
		/// not delayed, and BMML file ingestion is off with no folder.
		/// </summary>
		private const Boolean Default_General_DelayEmptyRunningOrderUpdates = false;
		private const Int32 Default_General_EmptyRunningOrderDelayTimeout = 30;

		private const Boolean Default_BmmlFile_Enabled = false;
		private const String Default_BmmlFile_WatchFolder = "";

		#endregion

		#region Settings

		/// <summary>
		/// Adding a setting needs a member here, a default above and a property that passes both to
		/// GetSetting.
		/// </summary>
		public enum Settings
		{
			General_DelayEmptyRunningOrderUpdates,
			General_EmptyRunningOrderDelayTimeout,

			BmmlFile_Enabled,
			BmmlFile_WatchFolder,
		}

		#endregion

		#region Create

		private static PluginConfiguration sInstance = new PluginConfiguration();
		public static PluginConfiguration Instance
		{
			get { return sInstance; }
		}

		#endregion

		#region Properties

		public Boolean General_DelayEmptyRunningOrderUpdates
		{
			get { return base.GetSetting(Settings.General_DelayEmptyRunningOrderUpdates, Default_General_DelayEmptyRunningOrderUpdates); }
			set { base.SetSetting(Settings.General_DelayEmptyRunningOrderUpdates, value); }
		}
		public Int32 General_EmptyRunningOrderDelayTimeout
		{
			get { return base.GetSetting(Settings.General_EmptyRunningOrderDelayTimeout, Default_General_EmptyRunningOrderDelayTimeout); }
			set { base.SetSetting(Settings.General_EmptyRunningOrderDelayTimeout, value); }
		}

		public Boolean BmmlFile_Enabled
		{
			get { return base.GetSetting(Settings.BmmlFile_Enabled, Default_BmmlFile_Enabled); }
			set { base.SetSetting(Settings.BmmlFile_Enabled, value); }
		}
		public String BmmlFile_WatchFolder
		{
			get { return base.GetSetting(Settings.BmmlFile_WatchFolder, Default_BmmlFile_WatchFolder); }
			set { base.SetSetting(Settings.BmmlFile_WatchFolder, value); }
		}

		#endregion

		private PluginConfiguration()
			: base(true)
		{
			// "<startup>\Plugins\iSQCamioIngest.cfg"
			FileName = Application.StartupPath + Path.DirectorySeparatorChar + "Plugins" + Path.DirectorySeparatorChar + "iSQCamioIngest.cfg";

			// FileName is set before Load and Save, and both depend on it.
			Load();
			Save();
		}
	}
}
