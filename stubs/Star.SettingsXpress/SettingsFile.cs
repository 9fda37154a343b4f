// Stand-in for the Star.SettingsXpress settings library, which can't be had here. It holds only
// the members that the old-settings upgrade paths call (024 PlaylistServiceConfiguration, 037
// PluginConfiguration). The settings are a tree of keys kept in an XML file of this stand-in's
// own form:
//   <Settings><Key Name="Debug"><Setting Name="EventPollingFrequency" Value="5000" /></Key></Settings>
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Star.SettingsXpress
{
	/// <summary>
	/// The settings file in use; Create opens it.
	/// </summary>
	public static class SettingsFile
	{
		/// <summary>
		/// The root key of the file last opened by Create.
		/// </summary>
		public static SettingsKey Settings { get; private set; }

		/// <summary>
		/// Opens the settings file at path and reads its keys; a missing file gives an empty tree.
		/// </summary>
		public static void Create(string path)
		{
			XElement root = File.Exists(path) ? XDocument.Load(path).Root : new XElement("Settings");
			Settings = new SettingsKey(root);
		}
	}

	/// <summary>
	/// One key of the tree: named sub-keys and named settings.
	/// </summary>
	public class SettingsKey
	{
		private readonly XElement mElement;

		internal SettingsKey(XElement element)
		{
			mElement = element;
		}

		/// <summary>
		/// The sub-key with the given name, added if the key has none yet.
		/// </summary>
		public SettingsKey CreateSubKey(string name)
		{
			XElement child = Find("Key", name);
			if (child == null)
			{
				child = new XElement("Key", new XAttribute("Name", name));
				mElement.Add(child);
			}
			return new SettingsKey(child);
		}

		/// <summary>
		/// The stored setting read as a T (invariant culture), or defaultValue if the key holds
		/// no setting of that name.
		/// </summary>
		public T GetSetting<T>(string name, T defaultValue)
		{
			XElement setting = Find("Setting", name);
			if (setting == null)
				return defaultValue;
			return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString((string)setting.Attribute("Value"));
		}

		private XElement Find(string kind, string name)
		{
			return mElement.Elements(kind).FirstOrDefault(e => (string)e.Attribute("Name") == name);
		}
	}
}
