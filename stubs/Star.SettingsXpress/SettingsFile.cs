// Stand-in for the Star.SettingsXpress settings library, which can't be had here. It holds only
// the members that the old-settings upgrade paths (024 PlaylistServiceConfiguration, 037
// PluginConfiguration) and the clip server's parts (005, 032, 038) call. The settings are a tree of keys kept in an XML file of this stand-in's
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

		private static string mPath;
		private static XDocument mDocument;

		/// <summary>
		/// Opens the settings file at path and reads its keys; a missing file gives an empty tree.
		/// </summary>
		public static void Create(string path)
		{
			mPath = path;
			mDocument = File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("Settings"));
			Settings = new SettingsKey(mDocument.Root);
		}

		/// <summary>
		/// Writes the tree back to the file last opened by Create.
		/// </summary>
		public static void Update()
		{
			string folder = Path.GetDirectoryName(Path.GetFullPath(mPath));
			Directory.CreateDirectory(folder);
			mDocument.Save(mPath);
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

		public string Name
		{
			get { return (string)mElement.Attribute("Name") ?? ""; }
		}

		/// <summary>
		/// The names of the keys from the root down to this one, joined by '\'.
		/// </summary>
		public string FullName
		{
			get
			{
				return string.Join("\\", mElement.AncestorsAndSelf("Key").Reverse().Select(e => (string)e.Attribute("Name")));
			}
		}

		public string[] GetSubKeyNames()
		{
			return mElement.Elements("Key").Select(e => (string)e.Attribute("Name")).ToArray();
		}

		public void DeleteSubKey(string name)
		{
			XElement child = Find("Key", name);
			if (child != null)
				child.Remove();
		}

		/// <summary>
		/// Stores the value (invariant culture) under the name, replacing any earlier one.
		/// </summary>
		public void StoreSetting<T>(string name, T value)
		{
			XElement setting = Find("Setting", name);
			if (setting == null)
			{
				setting = new XElement("Setting", new XAttribute("Name", name));
				mElement.Add(setting);
			}
			setting.SetAttributeValue("Value", TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value));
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

		/// <summary>
		/// The stored setting as text, or null if the key holds none of that name.
		/// </summary>
		public string GetSetting(string name)
		{
			XElement setting = Find("Setting", name);
			return setting == null ? null : (string)setting.Attribute("Value");
		}

		/// <summary>
		/// Removes the setting; a missing one throws only when asked to.
		/// </summary>
		public void DeleteSetting(string name, bool throwIfMissing)
		{
			XElement setting = Find("Setting", name);
			if (setting != null)
				setting.Remove();
			else if (throwIfMissing)
				throw new System.ArgumentException("No setting named " + name);
		}

		private XElement Find(string kind, string name)
		{
			return mElement.Elements(kind).FirstOrDefault(e => (string)e.Attribute("Name") == name);
		}
	}
}
