using System;
using System.Collections;
using System.Windows.Forms;

using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Solsavel.Shared.AppUtility;

using ExtensibleDialogs;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	/// <summary>
	/// Summary description for ExportSaveFileDialog.
	/// </summary>
	public class ExportSaveFileDialog
	{
		/// <summary>
		/// Width over height: 1.7778 is 16:9 and 1.4815 is 720 over 486.
		/// </summary>
		private const float HD_RATIO = 1.77777778f;
		private const float SD_RATIO = 1.48148148f;
		private const string EXPORT_FILE = "ExportSettings.xml";

		#region Private Variables

		// New Export Save File Dialog variables
		private ExtensibleDialogs.SaveFileDialog mSaveDialog;
		private ExportOptionControl mExportOptionCtrl;
		private string mExportPath;
		private ArrayList mGroups;
		private ExportType mExportType;
		private VideoExportDetails mVideoDetails;
		private AudioExportDetails mAudioDetails;
		private TargaExportSettings mTargaSettings;
		private ExportSummaryForm mExportSummaryForm;
		private TargaExportForm mTargaExportForm;
		private ImageExportJobProcessor targaProcessor;
		private MovieExportJobProcessor movieProcessor;

		#endregion

		#region Public Variables & Properties

		public ArrayList Groups
		{
			get { return mGroups; }
			set 
			{ 
				mGroups = value;
				// With exactly one group the ratio and height are fitted to that group; with
				// several groups the saved settings stay as loaded.
				if (mGroups.Count == 1)
				{
					ElementGroup e = (ElementGroup)mGroups[0];
					UpdateRatioForGroup(e);
				}
			}
		}
		#endregion

		#region Constructor

		public ExportSaveFileDialog()
		{
			// Both processors are shared single instances; the casts fail at once if Instance
			// returns another type.
			movieProcessor = (MovieExportJobProcessor) MovieExportJobProcessor.Instance;
			targaProcessor = (ImageExportJobProcessor) ImageExportJobProcessor.Instance; 

			mExportSummaryForm = new ExportSummaryForm();
			mTargaExportForm   = new TargaExportForm();
			mExportOptionCtrl  = new ExportOptionControl();

			// Must run after the forms and the option control exist, because it writes the loaded
			// settings into them.
			LoadConfig();

			//hook up the event of the custom control
			mExportOptionCtrl.OptionClickEvent += new EventHandler(ExportOptionControl_OptionClickEvent);
			mExportOptionCtrl.ExportTypeChanged += new ExportOptionControl.ExportTypeChangedHandler(mExportOptionCtrl_ExportTypeChanged);
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Displays the export dialog
		/// </summary>
		/// <param name="parent"></param>
		public void ShowDialog(UserControl parent)
		{
			//show the export settings
			string n = GetDefaultFileName();
			
			//create the new dialog
			mSaveDialog = new ExtensibleDialogs.SaveFileDialog("", n, "QuickTime Movie Files (*.mov)\0*.mov\0Targa Sequence (directory)\0*.tga\0\0", mExportOptionCtrl, parent.ParentForm, (int)mExportType);
			mSaveDialog.SelectionChanged += new ExtensibleDialogs.SaveFileDialog.SelectionChangedHandler(mSaveDialog_SelectionChanged);
			mSaveDialog.TypeChanged += new ExtensibleDialogs.SaveFileDialog.TypeChangedHandler(mSaveDialog_TypeChanged);
			mSaveDialog.SetFileTypeIndex((int)mExportType);

			//show the dialog
			bool save = mSaveDialog.Show();

			//get file path
			if (save)
			{
				//get the path
				mExportPath = System.IO.Path.GetDirectoryName(mSaveDialog.SelectedPath);
				// Only FileTitle is passed on; the folder has already been taken from SelectedPath
				// into mExportPath.
				ExportGroups(mSaveDialog.FileTitle);
				// Settings are saved only when the user confirms, so the last accepted folder and
				// type are offered next time.
				SaveConfig();
			}
		}
		#endregion

		#region Private Methods
		
		//exports the groups in the selected format
		private void ExportGroups(string fileName)
		{
			//list of erroneous exports
			ArrayList errorList = new ArrayList();
			// With more than one group an empty name is passed, so each group's export job picks
			// its own file name instead of sharing the typed one.
			if (mExportType == ExportType.Targa)
			{
				if (mGroups.Count == 1)
				{
					errorList = ExportGroupsToTarga(fileName);
				}
				else //otherwise there's multiple files
				{
					errorList = ExportGroupsToTarga(string.Empty);
				}
			}
			else if (mExportType == ExportType.Quicktime)
			{
				if (mGroups.Count == 1)
				{
					errorList = ExportGroupsToQuicktime(fileName);
				}
				else //otherwise there's multiple files
				{
					errorList = ExportGroupsToQuicktime(string.Empty);
				}
			}

			//show an error message if there were erroneous events
			if (errorList.Count > 0)
			{
				string message = "The following Groups failed to export: ";
				for (int i = 0; i < errorList.Count; i++)
				{
					ElementGroup g = (ElementGroup)errorList[i];
					message += g.Label;
					if (i < errorList.Count - 1)
						message += ", ";
				}
				message += ". See Log for more details.";
				MessageBox.Show(message, "Error");
			}
		}
		
		private ArrayList ExportGroupsToQuicktime(string fileName)
		{
			VideoElement vid;
			ArrayList errors = new ArrayList();
			for (int i = 0; i < mGroups.Count; i++)
			{

				ElementGroup eg = (ElementGroup)mGroups[i];
				// Assumes every group has at least one video element; an empty group throws here
				// and stops the whole loop.
				vid = eg.VideoElements[0] as VideoElement;
				// VideoExportDetails is copied on assignment, so changing the height here affects
				// only this group's export and not the saved settings.
				VideoExportDetails v = mVideoDetails;

				//if it needs the flipping fixed
				v.height = GetProportionalHeight(vid);

				// A group whose job is not created is collected and reported, and the remaining
				// groups are still exported.
				if (!movieProcessor.CreateExportJob((ElementGroup)mGroups[i], mExportPath, fileName, v, mAudioDetails))
				{
					errors.Add((ElementGroup)mGroups[i]);
				}
			}
			return errors;
		}

		private ArrayList ExportGroupsToTarga(string fileName)
		{
			ArrayList errors = new ArrayList();

			//get the right file type.
			if (fileName.EndsWith(".tga"))
				fileName = fileName.Substring(0, fileName.Length - 4);

			for (int i = 0; i < mGroups.Count; i++)
			{
				if (!targaProcessor.CreateExportJob((ElementGroup)mGroups[i], mExportPath, fileName, mTargaSettings.fieldData, mTargaSettings.useAlpha))
				{
					errors.Add(mGroups[i]);
				}
			}
			return errors;
		}

		private long GetProportionalHeight(VideoElement currentVideo)
		{
			// A zero source height gives an infinite or NaN ratio here.
			float Ratio = (float)currentVideo.Width/(float)currentVideo.Height;
			long height;
			//if the ratio is something different, then we have to calculate the height from teh width
			if (Ratio != mVideoDetails.ratio)
			{
				height = (long)(mVideoDetails.width / Ratio);
				// Any fraction cut off by the cast above makes the remainder nonzero.
				float remainder = (mVideoDetails.width / Ratio) - height;
				//round up to make sure it's a multiple
				if (remainder != 0)
					height++;
			}
			else //otherwise, just take the chosen height
			{
				height = mVideoDetails.height;
			}
			return height;

		}


		#endregion

		#region Events
		private void mSaveDialog_SelectionChanged(string path)
		{
			
		}

		private void mSaveDialog_TypeChanged(int index)
		{
			//change the export type based on the index passed (which will always be 0 > 1)
			mExportOptionCtrl.CurrentExportType = (ExportType)Enum.Parse(typeof(ExportType), index.ToString());
		}

		private void ExportOptionControl_OptionClickEvent(object sender, EventArgs e)
		{
			//pop up the correct Summary dialog based on export type
			DialogResult r;
			if (mExportType == ExportType.Quicktime)
			{
				// The option control's parent is used as the owner window, so the summary form
				// stays modal to the save dialog.
				r = mExportSummaryForm.ShowDialog((IWin32Window)mExportOptionCtrl.Parent);
				//if we click a button other than close
				if (r == DialogResult.OK)
				{
					mVideoDetails = mExportSummaryForm.VideoDetails;
					mAudioDetails = mExportSummaryForm.AudioDetails;
				}
				else //otherwise, reset the fields
				{
					// On cancel the form is reloaded with the last accepted values, so edits that
					// were discarded do not reappear next time.
					mExportSummaryForm.VideoDetails = mVideoDetails;
					mExportSummaryForm.AudioDetails = mAudioDetails;
				}
			}
			else if (mExportType == ExportType.Targa)
			{
				r = mTargaExportForm.ShowDialog((IWin32Window)mExportOptionCtrl.Parent);
				//if we click a button other than close
				if (r == DialogResult.OK)
				{
					mTargaSettings.fieldData = mTargaExportForm.SourceFieldData;
					mTargaSettings.useAlpha = mTargaExportForm.UseAlpha;
				}
				else //otherwise, reset the fields
				{
					mTargaExportForm.SourceFieldData = mTargaSettings.fieldData;
					mTargaExportForm.UseAlpha = mTargaSettings.useAlpha;
				}
			}
		}

		private void mExportOptionCtrl_ExportTypeChanged(ExportType type)
		{
			//update the type on this, and in the file dialog
			this.mExportType = type;
			// Keeps the dialog's filter in step with the option control; this handler expects
			// mSaveDialog to have been created by ShowDialog.
			mSaveDialog.SetFileTypeIndex((int)mExportType);
		}
		
		#endregion

		#region Saving and loading settings

		/// <summary>
		/// Takes the groups and creates a default file name for Export
		/// </summary>
		/// <returns> A string with the default file name</returns>
		private string GetDefaultFileName()
		{
			string name = string.Empty;
			if (mGroups.Count == 1)
			{
				ElementGroup g = (ElementGroup)mGroups[0];
				// For a single group the name is "Name_GP-Label"; several groups show a
				// placeholder name instead.
				name = g.Name + "_GP-" + g.Label;
			}
			else
			{
				name = "(multiple files)";
			}
			return name;
		}

		/// <summary>
		/// calculate the video's height, and update any other ratio settings
		/// based on the current group that's going to be exported
		/// </summary>
		/// <param name="g"> The group that's going to be exported </param>
		public void UpdateRatioForGroup(ElementGroup g)
		{
			// The height is worked out from the old ratio before the ratio is switched to the
			// group's format.
			mVideoDetails.height = GetProportionalHeight((VideoElement)g.VideoElements[0]);
			// Any other media type keeps the ratio it had before.
			if (g.MediaType.MOID == AltitudeChannelDefiner.StandardLtvFormat.MOID)
			{
				mVideoDetails.ratio = SD_RATIO;
			}
			else if (g.MediaType.MOID == AltitudeChannelDefiner.HDLtvFormat.MOID)
			{
				mVideoDetails.ratio = HD_RATIO;
			}
			UpdateMovieExportSummary();
		}
		/// <summary>
		/// update the saved video details amd summary dialog 
		/// </summary>
		public void UpdateMovieExportSummary()
		{
			mExportSummaryForm.VideoDetails = mVideoDetails;
			mExportSummaryForm.AudioDetails = mAudioDetails;
		}
		
		/// <summary>
		/// Save the settings to File
		/// </summary>
		public void SaveConfig()
		{
			try
			{
				// The file is rewritten from all current settings, so every value the dialog holds
				// is written every time it is saved.
				string fileName = DriveManager.ConfigPath + "\\" +  EXPORT_FILE;
				
				Star.SettingsXpress.SettingsFile.Create(fileName);

				Star.SettingsXpress.SettingsKey topKey = Star.SettingsXpress.SettingsFile.Settings.CreateSubKey("ExportSettings");
				Star.SettingsXpress.SettingsKey currentKey = topKey.CreateSubKey("ExportFolder");

				currentKey.StoreSetting("Directory", mExportPath);

				currentKey = topKey.CreateSubKey("ExportType");
				currentKey.StoreSetting("Type", mExportType.ToString());

				currentKey = topKey.CreateSubKey("Codec");
				currentKey.StoreSetting("Name", mVideoDetails.codec);
				currentKey.StoreSetting("Quality", mVideoDetails.quality);

				currentKey = topKey.CreateSubKey("Resolution");
				currentKey.StoreSetting("Specify", mVideoDetails.specifyResolution);
				currentKey.StoreSetting("Width", mVideoDetails.width);
				currentKey.StoreSetting("Height", mVideoDetails.height);

				currentKey = topKey.CreateSubKey("FieldData");
   				currentKey.StoreSetting("Use", mVideoDetails.fieldData.ToString());

				currentKey = topKey.CreateSubKey("AlphaData");
				currentKey.StoreSetting("UseAlpha", mVideoDetails.useAlpha);
				
				currentKey = topKey.CreateSubKey("FrameRate");
				currentKey.StoreSetting("Specify", mVideoDetails.specifyFrameRate);
				//only save the frame rate if the export FPS is set, and the user hasn't un-checked Specify
				if ((mVideoDetails.specifyFrameRate) && (mVideoDetails.exportFrameRate > 0))
				{
					currentKey.StoreSetting("ExportFPS", mVideoDetails.exportFrameRate);
				}
				else //otherwise delete the FPS setting
				{
					currentKey.DeleteSetting("ExportFPS", false);
				}

				currentKey = topKey.CreateSubKey("Audio");
   				currentKey.StoreSetting("Format", mAudioDetails.format);
				currentKey.StoreSetting("Frequency", mAudioDetails.frequency);
				currentKey.StoreSetting("Channels", mAudioDetails.channels);
				currentKey.StoreSetting("SampleSize", mAudioDetails.sampleSize);
				
				currentKey = topKey.CreateSubKey("TargaSettings");
   				currentKey.StoreSetting("FieldData", mTargaSettings.fieldData.ToString());
				currentKey.StoreSetting("UseAlpha", mTargaSettings.useAlpha);

				Star.SettingsXpress.SettingsFile.Update();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Loads the settings from File
		/// </summary>
		public void LoadConfig()
		{
			try
			{
				string fileName = DriveManager.ConfigPath + "\\" +  EXPORT_FILE;
				Star.SettingsXpress.SettingsFile.Create(fileName);

				Star.SettingsXpress.SettingsKey topKey = Star.SettingsXpress.SettingsFile.Settings.CreateSubKey("ExportSettings");

				Star.SettingsXpress.SettingsKey currentKey = topKey.CreateSubKey("ExportType");
				string t = currentKey.GetSetting("Type", "Quicktime");
				// A stored type that is not a valid ExportType name throws here, and the catch
				// then skips every setting loaded after this point.
				mExportType = (ExportType)Enum.Parse(typeof(ExportType), t);
				mExportOptionCtrl.CurrentExportType = mExportType;

				currentKey = topKey.CreateSubKey("ExportFolder");
				mExportPath = currentKey.GetSetting("Directory", string.Empty);

				currentKey = topKey.CreateSubKey("FieldData");
				string s = currentKey.GetSetting("Use", "Both");
				mVideoDetails.fieldData = (FieldData)Enum.Parse(typeof(FieldData), s);

				currentKey = topKey.CreateSubKey("Codec");
				mVideoDetails.codec = currentKey.GetSetting("Name", "MPEG4");
				mVideoDetails.quality = int.Parse(currentKey.GetSetting("Quality", "1"));

				currentKey = topKey.CreateSubKey("Resolution");
				mVideoDetails.specifyResolution = bool.Parse(currentKey.GetSetting("Specify", "false"));
				mVideoDetails.width = long.Parse(currentKey.GetSetting("Width", "0"));
				mVideoDetails.height = long.Parse(currentKey.GetSetting("Height", "0"));

				// The ratio is set only when both sizes are stored; for example 1920 by 1080 gives
				// 1.78, which is above 1.7 and counts as HD.
				if ((mVideoDetails.width != 0) && (mVideoDetails.height != 0))
				{
					float r = (float)mVideoDetails.width / (float)mVideoDetails.height;
					if (r > 1.7f)
					{
						mVideoDetails.ratio = HD_RATIO;
					}
					else
					{
						mVideoDetails.ratio = SD_RATIO;
					}
				}

				currentKey = topKey.CreateSubKey("AlphaData");
				mVideoDetails.useAlpha = currentKey.GetSetting("UseAlpha", false);

				currentKey = topKey.CreateSubKey("FrameRate");
				mVideoDetails.specifyFrameRate = currentKey.GetSetting("Specify", false);
				//if we're going to specify the frame rate, then load the stored value
				if (mVideoDetails.specifyFrameRate)
				{
					int fps = currentKey.GetSetting("ExportFPS", 0);
					//if there was a saved value, then use it...otherwise turn out the specified chekcbox
					if (fps > 0)
					{
						mVideoDetails.exportFrameRate = fps;
					}
					else
					{
						// If Specify was stored without a positive rate, specifying is turned off
						// so the export never asks for a rate of zero.
						mVideoDetails.specifyFrameRate = false;
					}
				}

				currentKey = topKey.CreateSubKey("Audio");
   				mAudioDetails.format = currentKey.GetSetting("Format", "Linear PCM");
				mAudioDetails.frequency = currentKey.GetSetting("Frequency", 48000);
				mAudioDetails.channels = (short)currentKey.GetSetting("Channels", 2);
				mAudioDetails.sampleSize = (short)currentKey.GetSetting("SampleSize", 16);

				currentKey = topKey.CreateSubKey("TargaSettings");
				// A missing field setting falls back to "Both", which must stay a valid FieldData
				// name.
				mTargaSettings.fieldData = (FieldData)Enum.Parse(typeof(FieldData), currentKey.GetSetting("FieldData", "Both"));
				mTargaSettings.useAlpha = currentKey.GetSetting("UseAlpha", false);

				// Pushes the loaded values into both forms, so their first display shows the saved
				// settings.
				UpdateMovieExportSummary();
				mTargaExportForm.SourceFieldData = mTargaSettings.fieldData;
				mTargaExportForm.UseAlpha = mTargaSettings.useAlpha;
			}
			catch (Exception)
			{
			}
		}

		#endregion
	}
}
