using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Renlerix.Communications;
using Renlerix.Communications.Web;
using Renlerix.NorreNor;
using Renlerix.Utility;
using Renlerix.Utility.Options;
using Renlerix.Utility.Options.Editors;

namespace OptionsExample
{
	/// <summary>
	/// A level edited with the slider editor.
	/// </summary>
	[Serializable]
	[Editor(typeof(SliderEditor), typeof(UITypeEditor))]
	public class LevelOption : IntOption
	{
		public override object GetSpecializedEditor()
		{
			return TypeDescriptor.GetEditor(this, typeof(UITypeEditor), true);
		}
	}

	/// <summary>
	/// A frame count shown as a time code and edited with the timecode editor.
	/// </summary>
	[Serializable]
	[Editor("Renlerix.Utility.Options.Editors.TimeCodeEditor, Renlerix", typeof(UITypeEditor))]
	[TypeConverter("Renlerix.Utility.Options.Converters.TimeCodeConverter, Renlerix")]
	public class TimeCodeOption : LongOption
	{
		public override object GetSpecializedEditor()
		{
			return TypeDescriptor.GetEditor(this, typeof(UITypeEditor), true);
		}
	}

	public static class Program
	{
		private static void Add(OptionCollection theOptions, IOption theOption, string theName, object theValue)
		{
			theOption.OptionId = Guid.NewGuid();
			theOption.Name = theName;
			theOption.Category = "Clip";
			theOption.SetValue(theValue);
			theOptions.AddOption(theOption);
		}

		/// <summary>
		/// The thumbnail of a file path or an http address, from the provider the registry keeps
		/// for its source type; none when it can't be had.
		/// </summary>
		private static System.Drawing.Image Thumbnail(string theSource)
		{
			ThumbnailPathProvider theType = theSource.Contains("://") ? (ThumbnailPathProvider)new HttpThumbnailProvider() : new ThumbnailFileProvider();
			OptionCollection theOptions = theType.CreateProviderOptions(theSource);
			return ImageProcessing.GetThumbnail(ThumbnailProviderRegistry.Instance.GetThumbnailProvider(theOptions).GetThumbnail(theOptions));
		}

		[STAThread]
		public static void Main(string[] args)
		{
			OptionCollection theOptions = new OptionCollection();
			Add(theOptions, new StringOption(), "Title", "Evening news");
			Add(theOptions, new LevelOption(), "Level", 40);
			Add(theOptions, new TimeCodeOption(), "Start", 1800L);
			Add(theOptions, new DirectoryOption(), "Folder", "/tmp");
			Add(theOptions, new FileGroupOption(), "Files", "/tmp/intro.wav");

			Application.EnableVisualStyles();
			Form theForm = new Form();
			theForm.Text = "Options";
			theForm.Width = 420;
			theForm.Height = 600;
			PropertyGrid theGrid = new PropertyGrid();
			theGrid.Dock = DockStyle.Fill;
			theGrid.SelectedObject = theOptions;
			theForm.Controls.Add(theGrid);
			// The server address picker: browse for a server, a port, and test the connection.
			ServerAddressControl theAddress = new ServerAddressControl();
			theAddress.Dock = DockStyle.Top;
			theForm.Controls.Add(theAddress);
			// The thumbnail of the path or http address given on the command line.
			PictureBox thePicture = new PictureBox();
			thePicture.Dock = DockStyle.Bottom;
			thePicture.SizeMode = PictureBoxSizeMode.Zoom;
			thePicture.Image = args.Length > 0 ? Thumbnail(args[0]) : null;
			theForm.Controls.Add(thePicture);
			Application.Run(theForm);
		}
	}
}
