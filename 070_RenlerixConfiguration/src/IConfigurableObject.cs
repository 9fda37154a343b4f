namespace Renlerix.Configuration
{
	/// <summary>
	/// An object that adds its pages to a configuration explorer; true when it added any.
	/// </summary>
	public interface IConfigurableObject
	{
		bool AddToConfigServer(IConfigExplorerServer theServer);
	}

	/// <summary>
	/// The configuration explorer that configurable objects add their pages to.
	/// </summary>
	public interface IConfigExplorerServer
	{
		bool AddTreeItemToGroup(string groupID, string path, ConfigItemDef item);
	}

	/// <summary>
	/// A page of the configuration explorer, as a channel hands it out.
	/// </summary>
	public interface IConfigExplorerClient
	{
	}
}

namespace Renlerix.Configuration
{
	/// <summary>
	/// One item of the configuration explorer: its caption, ID, images, tool tip, the page
	/// (user control) it shows and the client told of clicks.
	/// </summary>
	public class ConfigItemDef
	{
		public string mCaption;
		public string mId;
		public string mToolTip;
		public System.Drawing.Icon mImage;
		public System.Drawing.Icon mImageLarge;
		public System.Windows.Forms.UserControl mUserControl;
		public IConfigExplorerClient mClient;
	}
}
