/*
 * Collects options for exporting element groups, either as a Targa image sequence with WAV or as a
 * QuickTime movie, and passes one export job per group to a processor singleton. The constructor
 * builds the reusable video and audio settings dialogs and then calls LoadConfig. LoadConfig reads
 * the last-used options from an XML settings file and pushes them into the radio buttons, the
 * child controls and the summary lists. The caller must then assign Groups, which lists the groups
 * and, for a single group, takes its aspect ratio and suggests a movie file name. Begin Export
 * reads the shared option fields, creates the jobs, reports failures, saves the options and closes
 * the form.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Star.SettingsXpress;
using Renlerix.Solsavel.BackEnd.Diagnostics;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Solsavel.Shared.AppUtility;
using Renlerix.Utility;
using Renlerix.Solsavel.iServices;

using ColorType = System.Drawing.Imaging.PixelFormat;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	/// <summary>
	/// Summary description for ExportOptionForm.
	/// </summary>
	public class ExportOptionForm : System.Windows.Forms.Form
	{
		#region Variables
		/// <summary>
		/// Widescreen width-to-height ratio. It is the starting value of mRatio until LoadConfig,
		/// the Groups setter or the video dialog replaces it.
		/// </summary>
		private const float HD_RATIO = (float)(16 / 9f);
		private const float SD_RATIO = (float)(720 / 486f);

		/// <summary>
		/// Settings file under DriveManager.ConfigPath that SaveConfig writes and LoadConfig reads.
		/// </summary>
		private const string EXPORT_FILE = "ExportSettings.xml";

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox ExportTypeGroupBox;
		private System.Windows.Forms.RadioButton qtRadioButton;
		private System.Windows.Forms.RadioButton targaRadioButton;
		private System.Windows.Forms.Button startExportButton;
		private System.Windows.Forms.ListBox groupListBox;
		private System.Windows.Forms.Label groupsLabel;
		private System.Windows.Forms.TextBox directoryTextBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button folderButton;
		private System.Windows.Forms.GroupBox fieldGroupBox;
		private System.Windows.Forms.RadioButton field2RadioButton;
		private System.Windows.Forms.RadioButton field1RadioButton;
		private System.Windows.Forms.RadioButton fullFrameRadioButton;
		private System.Windows.Forms.Label fileLabel;
		private System.Windows.Forms.TextBox fileTextBox;
	
		private System.Windows.Forms.GroupBox videoGroupBox;
		private System.Windows.Forms.GroupBox audioGroupBox;
		private System.Windows.Forms.Button videoSettingsButton;
		private System.Windows.Forms.Button audioSettingsButton;
		private System.Windows.Forms.ListBox videoListBox;
		private System.Windows.Forms.ListBox audioListBox;

		/// <summary>
		/// SaveConfig stores the member name as text and LoadConfig parses it back with Enum.Parse,
		/// so renaming a member stops saved files from loading.
		/// </summary>
		enum ExportType : int 
												  {
													  Targa = 1,
													  Quicktime = 0
												  };

		/// <summary>
		/// The field starts at 0, which is Quicktime; the radio-button handlers and LoadConfig
		/// change it afterwards.
		/// </summary>
		private ExportType exportType;
		/// <summary>
		/// Kept in step with mQuality. The export job and the summary use this enum value;
		/// SaveConfig stores mQuality.
		/// </summary>
		private CodecQuality qualityEnum;

		/// <summary>
		/// Set only through the Groups property. startExportButton_Click uses it without a null
		/// check, so Groups must be assigned before the user can press Begin Export.
		/// </summary>
		private ArrayList groups;

		private ImageExportJobProcessor targaProcessor;
		private MovieExportJobProcessor movieProcessor;

		/// <summary>
		/// Null until LoadConfig or the folder browser sets it. Targa jobs receive it as it stands.
		/// </summary>
		private string exportPath;
		private string fileName;

		/// <summary>
		/// Written by the three field radio buttons, by LoadConfig and by GetVideoControlValues;
		/// whichever ran last decides the value.
		/// </summary>
		private FieldData mFieldInfo;

		private string mCodec;
		private int mQuality;
		private bool mSpecifyResolution;
		/// <summary>
		/// Export size in pixels; 0 means no size has been loaded or chosen.
		/// </summary>
		private long mWidth;
		private long mHeight;
		/// <summary>
		/// Width divided by height. GetProportionalHeight compares each group's own ratio against
		/// it.
		/// </summary>
		private float mRatio;
		private bool mUseAlpha;

		private bool mSpecifyFrameRate;
		/// <summary>
		/// Stays 0 unless a positive rate is loaded or set in the video dialog.
		/// </summary>
		private double mExportFrameRate;

		private string mAudioFormat;
		private long mAudioFrequency;
		private Int16 mAudioSampleSize;
		private Int16 mAudioChannels;
	
		/// <summary>
		/// The dialogs and their child controls are created once and reused, so values left in a
		/// control carry over to the next time it opens.
		/// </summary>
		private Renlerix.Utility.GenericOKCancel mVideoDialog;
		private VideoExportForm mVideoControl;
		private Renlerix.Utility.GenericOKCancel mAudioDialog;
		private AudioExportForm mAudioControl;

		#endregion

		#region Boilerplate
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.ExportTypeGroupBox = new System.Windows.Forms.GroupBox();
			this.qtRadioButton = new System.Windows.Forms.RadioButton();
			this.targaRadioButton = new System.Windows.Forms.RadioButton();
			this.startExportButton = new System.Windows.Forms.Button();
			this.groupListBox = new System.Windows.Forms.ListBox();
			this.groupsLabel = new System.Windows.Forms.Label();
			this.directoryTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.folderButton = new System.Windows.Forms.Button();
			this.fieldGroupBox = new System.Windows.Forms.GroupBox();
			this.field2RadioButton = new System.Windows.Forms.RadioButton();
			this.field1RadioButton = new System.Windows.Forms.RadioButton();
			this.fullFrameRadioButton = new System.Windows.Forms.RadioButton();
			this.fileLabel = new System.Windows.Forms.Label();
			this.fileTextBox = new System.Windows.Forms.TextBox();
			this.videoGroupBox = new System.Windows.Forms.GroupBox();
			this.videoListBox = new System.Windows.Forms.ListBox();
			this.videoSettingsButton = new System.Windows.Forms.Button();
			this.audioGroupBox = new System.Windows.Forms.GroupBox();
			this.audioListBox = new System.Windows.Forms.ListBox();
			this.audioSettingsButton = new System.Windows.Forms.Button();
			this.ExportTypeGroupBox.SuspendLayout();
			this.fieldGroupBox.SuspendLayout();
			this.videoGroupBox.SuspendLayout();
			this.audioGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// ExportTypeGroupBox
			// 
			this.ExportTypeGroupBox.Controls.Add(this.qtRadioButton);
			this.ExportTypeGroupBox.Controls.Add(this.targaRadioButton);
			this.ExportTypeGroupBox.Location = new System.Drawing.Point(12, 12);
			this.ExportTypeGroupBox.Name = "ExportTypeGroupBox";
			this.ExportTypeGroupBox.Size = new System.Drawing.Size(152, 76);
			this.ExportTypeGroupBox.TabIndex = 0;
			this.ExportTypeGroupBox.TabStop = false;
			this.ExportTypeGroupBox.Text = "Export Type";
			// 
			// qtRadioButton
			// 
			this.qtRadioButton.AutoSize = true;
			this.qtRadioButton.Location = new System.Drawing.Point(6, 19);
			this.qtRadioButton.Name = "qtRadioButton";
			this.qtRadioButton.Size = new System.Drawing.Size(104, 17);
			this.qtRadioButton.TabIndex = 1;
			this.qtRadioButton.TabStop = true;
			this.qtRadioButton.Text = "Quicktime Movie";
			this.qtRadioButton.UseVisualStyleBackColor = true;
			this.qtRadioButton.CheckedChanged += new System.EventHandler(this.qtRadioButton_CheckedChanged);
			// 
			// targaRadioButton
			// 
			this.targaRadioButton.AutoSize = true;
			this.targaRadioButton.Location = new System.Drawing.Point(6, 42);
			this.targaRadioButton.Name = "targaRadioButton";
			this.targaRadioButton.Size = new System.Drawing.Size(136, 17);
			this.targaRadioButton.TabIndex = 0;
			this.targaRadioButton.TabStop = true;
			this.targaRadioButton.Text = "Targa Sequence/ Wav";
			this.targaRadioButton.UseVisualStyleBackColor = true;
			this.targaRadioButton.CheckedChanged += new System.EventHandler(this.targaRadioButton_CheckedChanged);
			// 
			// startExportButton
			// 
			this.startExportButton.Location = new System.Drawing.Point(159, 396);
			this.startExportButton.Name = "startExportButton";
			this.startExportButton.Size = new System.Drawing.Size(85, 33);
			this.startExportButton.TabIndex = 1;
			this.startExportButton.Text = "Begin Export";
			this.startExportButton.UseVisualStyleBackColor = true;
			this.startExportButton.Click += new System.EventHandler(this.startExportButton_Click);
			// 
			// groupListBox
			// 
			this.groupListBox.FormattingEnabled = true;
			this.groupListBox.Location = new System.Drawing.Point(15, 211);
			this.groupListBox.Name = "groupListBox";
			this.groupListBox.Size = new System.Drawing.Size(133, 121);
			this.groupListBox.TabIndex = 2;
			// 
			// groupsLabel
			// 
			this.groupsLabel.AutoSize = true;
			this.groupsLabel.Location = new System.Drawing.Point(12, 194);
			this.groupsLabel.Name = "groupsLabel";
			this.groupsLabel.Size = new System.Drawing.Size(86, 13);
			this.groupsLabel.TabIndex = 5;
			this.groupsLabel.Text = "Selected Groups";
			// 
			// directoryTextBox
			// 
			this.directoryTextBox.Location = new System.Drawing.Point(86, 344);
			this.directoryTextBox.Name = "directoryTextBox";
			this.directoryTextBox.ReadOnly = true;
			this.directoryTextBox.Size = new System.Drawing.Size(239, 20);
			this.directoryTextBox.TabIndex = 12;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(9, 348);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(71, 13);
			this.label1.TabIndex = 13;
			this.label1.Text = "Output Folder";
			// 
			// folderButton
			// 
			this.folderButton.Location = new System.Drawing.Point(339, 344);
			this.folderButton.Name = "folderButton";
			this.folderButton.Size = new System.Drawing.Size(25, 20);
			this.folderButton.TabIndex = 14;
			this.folderButton.Text = "...";
			this.folderButton.UseVisualStyleBackColor = true;
			this.folderButton.Click += new System.EventHandler(this.folderButton_Click);
			// 
			// fieldGroupBox
			// 
			this.fieldGroupBox.Controls.Add(this.field2RadioButton);
			this.fieldGroupBox.Controls.Add(this.field1RadioButton);
			this.fieldGroupBox.Controls.Add(this.fullFrameRadioButton);
			this.fieldGroupBox.Location = new System.Drawing.Point(12, 94);
			this.fieldGroupBox.Name = "fieldGroupBox";
			this.fieldGroupBox.Size = new System.Drawing.Size(152, 92);
			this.fieldGroupBox.TabIndex = 15;
			this.fieldGroupBox.TabStop = false;
			this.fieldGroupBox.Text = "FrameData";
			// 
			// field2RadioButton
			// 
			this.field2RadioButton.AutoSize = true;
			this.field2RadioButton.Location = new System.Drawing.Point(6, 65);
			this.field2RadioButton.Name = "field2RadioButton";
			this.field2RadioButton.Size = new System.Drawing.Size(93, 17);
			this.field2RadioButton.TabIndex = 2;
			this.field2RadioButton.TabStop = true;
			this.field2RadioButton.Text = "Double Field 2";
			this.field2RadioButton.UseVisualStyleBackColor = true;
			this.field2RadioButton.CheckedChanged += new System.EventHandler(this.field2RadioButton_CheckedChanged);
			// 
			// field1RadioButton
			// 
			this.field1RadioButton.AutoSize = true;
			this.field1RadioButton.Location = new System.Drawing.Point(6, 42);
			this.field1RadioButton.Name = "field1RadioButton";
			this.field1RadioButton.Size = new System.Drawing.Size(93, 17);
			this.field1RadioButton.TabIndex = 1;
			this.field1RadioButton.TabStop = true;
			this.field1RadioButton.Text = "Double Field 1";
			this.field1RadioButton.UseVisualStyleBackColor = true;
			this.field1RadioButton.CheckedChanged += new System.EventHandler(this.field1RadioButton_CheckedChanged);
			// 
			// fullFrameRadioButton
			// 
			this.fullFrameRadioButton.AutoSize = true;
			this.fullFrameRadioButton.Location = new System.Drawing.Point(6, 19);
			this.fullFrameRadioButton.Name = "fullFrameRadioButton";
			this.fullFrameRadioButton.Size = new System.Drawing.Size(101, 17);
			this.fullFrameRadioButton.TabIndex = 0;
			this.fullFrameRadioButton.TabStop = true;
			this.fullFrameRadioButton.Text = "Keep Field Data";
			this.fullFrameRadioButton.UseVisualStyleBackColor = true;
			this.fullFrameRadioButton.CheckedChanged += new System.EventHandler(this.fullFrameRadioButton_CheckedChanged);
			// 
			// fileLabel
			// 
			this.fileLabel.AutoSize = true;
			this.fileLabel.Location = new System.Drawing.Point(15, 373);
			this.fileLabel.Name = "fileLabel";
			this.fileLabel.Size = new System.Drawing.Size(54, 13);
			this.fileLabel.TabIndex = 16;
			this.fileLabel.Text = "File Name";
			this.fileLabel.Visible = false;
			// 
			// fileTextBox
			// 
			this.fileTextBox.Location = new System.Drawing.Point(86, 370);
			this.fileTextBox.Name = "fileTextBox";
			this.fileTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fileTextBox.Size = new System.Drawing.Size(239, 20);
			this.fileTextBox.TabIndex = 17;
			this.fileTextBox.Visible = false;
			// 
			// videoGroupBox
			// 
			this.videoGroupBox.Controls.Add(this.videoListBox);
			this.videoGroupBox.Controls.Add(this.videoSettingsButton);
			this.videoGroupBox.Location = new System.Drawing.Point(170, 12);
			this.videoGroupBox.Name = "videoGroupBox";
			this.videoGroupBox.Size = new System.Drawing.Size(194, 174);
			this.videoGroupBox.TabIndex = 18;
			this.videoGroupBox.TabStop = false;
			this.videoGroupBox.Text = "Video";
			// 
			// videoListBox
			// 
			this.videoListBox.BackColor = System.Drawing.SystemColors.Control;
			this.videoListBox.FormattingEnabled = true;
			this.videoListBox.Location = new System.Drawing.Point(11, 24);
			this.videoListBox.Name = "videoListBox";
			this.videoListBox.Size = new System.Drawing.Size(168, 121);
			this.videoListBox.TabIndex = 1;
			// 
			// videoSettingsButton
			// 
			this.videoSettingsButton.Location = new System.Drawing.Point(104, 147);
			this.videoSettingsButton.Name = "videoSettingsButton";
			this.videoSettingsButton.Size = new System.Drawing.Size(75, 23);
			this.videoSettingsButton.TabIndex = 0;
			this.videoSettingsButton.Text = "Settings...";
			this.videoSettingsButton.UseVisualStyleBackColor = true;
			this.videoSettingsButton.Click += new System.EventHandler(this.videoSettingsButton_Click);
			// 
			// audioGroupBox
			// 
			this.audioGroupBox.Controls.Add(this.audioListBox);
			this.audioGroupBox.Controls.Add(this.audioSettingsButton);
			this.audioGroupBox.Location = new System.Drawing.Point(170, 195);
			this.audioGroupBox.Name = "audioGroupBox";
			this.audioGroupBox.Size = new System.Drawing.Size(194, 136);
			this.audioGroupBox.TabIndex = 19;
			this.audioGroupBox.TabStop = false;
			this.audioGroupBox.Text = "Audio";
			// 
			// audioListBox
			// 
			this.audioListBox.BackColor = System.Drawing.SystemColors.Control;
			this.audioListBox.FormattingEnabled = true;
			this.audioListBox.Location = new System.Drawing.Point(9, 17);
			this.audioListBox.Name = "audioListBox";
			this.audioListBox.Size = new System.Drawing.Size(169, 82);
			this.audioListBox.TabIndex = 1;
			// 
			// audioSettingsButton
			// 
			this.audioSettingsButton.Location = new System.Drawing.Point(104, 107);
			this.audioSettingsButton.Name = "audioSettingsButton";
			this.audioSettingsButton.Size = new System.Drawing.Size(75, 23);
			this.audioSettingsButton.TabIndex = 0;
			this.audioSettingsButton.Text = "Settings...";
			this.audioSettingsButton.UseVisualStyleBackColor = true;
			this.audioSettingsButton.Click += new System.EventHandler(this.audioSettingsButton_Click);
			// 
			// ExportOptionForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(379, 432);
			this.Controls.Add(this.audioGroupBox);
			this.Controls.Add(this.videoGroupBox);
			this.Controls.Add(this.fileTextBox);
			this.Controls.Add(this.fileLabel);
			this.Controls.Add(this.fieldGroupBox);
			this.Controls.Add(this.folderButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.directoryTextBox);
			this.Controls.Add(this.groupsLabel);
			this.Controls.Add(this.groupListBox);
			this.Controls.Add(this.startExportButton);
			this.Controls.Add(this.ExportTypeGroupBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportOptionForm";
			this.ShowInTaskbar = false;
			this.Text = "Export Options";
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ExportOptionForm_KeyPress);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ExportOptionForm_KeyDown);
			this.ExportTypeGroupBox.ResumeLayout(false);
			this.ExportTypeGroupBox.PerformLayout();
			this.fieldGroupBox.ResumeLayout(false);
			this.fieldGroupBox.PerformLayout();
			this.videoGroupBox.ResumeLayout(false);
			this.audioGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Adds each label to the list box without clearing it first, so assigning the property
		/// twice lists the groups twice.
		/// </summary>
		public ArrayList Groups
		{
			set
			{
				this.groups = value;
				ElementGroup currentGroup = null;
				for(int i = 0; i < this.groups.Count; ++i)
				{
					currentGroup = (ElementGroup)this.groups[i];
					this.groupListBox.Items.Add(currentGroup.Label);
				}

				// With exactly one group, currentGroup is that group and its first video element
				// fixes mRatio. For example, 1920 by 1080 gives about 1.778, the same as HD_RATIO.
				if(groups.Count == 1)
				{
					VideoElement videoElement = (VideoElement)currentGroup.VideoElements[0];
					mRatio = ((float)videoElement.Width / (float)videoElement.Height);
					mVideoControl.Ratio = mRatio;

					// Only a movie export uses a file name. The suggestion is the group's Name,
					// then "_GP-", then its Label.
					if(exportType == ExportType.Quicktime)
					{
						fileLabel.Visible = true;
						fileTextBox.Visible = true;
						fileTextBox.Text = ((BasicItem)currentGroup).Name + "_GP-" + currentGroup.Label;
					}
				}
			}
		}

		public long ExportWidth
		{
			get
			{
				return this.mWidth;
			}
			set
			{
				this.mWidth = value;
			}
		}

		public long ExportHeight
		{
			get
			{
				return this.mHeight;
			}
			set
			{
				this.mHeight = value;
			}
		}
		
		public ExportOptionForm()
		{
			//
			// Required for Windows Form Designer support
			//
			Icon = IconFactory.ExportTargaIcon;
			// Both processors are shared singletons, so every job from this form goes to the same
			// two instances.
			targaProcessor = (ImageExportJobProcessor)ImageExportJobProcessor.Instance;
			movieProcessor = (MovieExportJobProcessor)MovieExportJobProcessor.Instance;
			InitializeComponent();
			// The child controls and dialogs must exist before LoadConfig, because it writes into
			// them.
			mVideoControl = new VideoExportForm();
			mAudioControl = new AudioExportForm();
			mVideoDialog = new Renlerix.Utility.GenericOKCancel();
			mVideoDialog.Control = mVideoControl;
			mAudioDialog = new Renlerix.Utility.GenericOKCancel();
			mAudioDialog.Control = mAudioControl;

			// Checking these buttons fires their handlers, which set exportType and mFieldInfo.
			// SetFileName returns at once here because groups is still null.
			qtRadioButton.Checked = true;
			fullFrameRadioButton.Checked = true;
			this.mWidth = 0;
			this.mHeight = 0;
			fileName = "";
			mRatio = HD_RATIO;
			mExportFrameRate = 0;
			// Runs last so that saved values replace the defaults above. If it fails partway, the
			// defaults stay for every value it had not yet read.
			LoadConfig();
		}
		/// <summary>
		/// Checking or unchecking either type button runs a handler. SetFileName(false) hides and
		/// clears the name box, so a typed name is lost when Targa is chosen.
		/// </summary>
		private void targaRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this.exportType = ExportType.Targa;
			
			SetFileName(false);

		}

		private void qtRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			this.exportType = ExportType.Quicktime;

			SetFileName(true);
		}

		/// <summary>
		/// Targa makes one job per group with an empty file name. QuickTime takes the typed file
		/// name only when there is a single group; with several groups fileName keeps its earlier
		/// value, which is empty by default.
		/// </summary>
		private void startExportButton_Click(object sender, System.EventArgs e)
		{
			VideoElement videoElement;
			int i;

			ArrayList failures = new ArrayList();


			if(exportType == ExportType.Targa)
			{
				for(i = 0; i < groups.Count; ++i)
				{
					if (!targaProcessor.CreateExportJob((ElementGroup)groups[i], exportPath, String.Empty, 
						mFieldInfo, mUseAlpha)) 
					{
						failures.Add(groups[i]);
					}
				}
				
			}
			else if(exportType == ExportType.Quicktime)
			{
				if(groups.Count == 1)
				{
					fileName = fileTextBox.Text;

					// The check adds ".mov" to the name. Answering No returns before any job is
					// created, so the options are not saved and the form stays open.
					if(exportPath != null && File.Exists(Path.Combine(exportPath, fileName)+".mov"))
					{
						DialogResult result =  MessageBox.Show("The file " + Path.Combine(exportPath, fileName)+ " already exists. Overwrite?","Warning",MessageBoxButtons.YesNo);
						if(result == DialogResult.No)
						{
							return;
						}
					}
				}
				// One set of audio details is shared by every movie job.
				AudioExportDetails audioData = new AudioExportDetails();
				audioData.format = mAudioFormat;
				audioData.frequency = mAudioFrequency;
				audioData.sampleSize = mAudioSampleSize;
				audioData.channels = mAudioChannels;
				for(i = 0; i < groups.Count; ++i)
				{
					videoElement = ((ElementGroup)(groups[i])).VideoElements[0] as VideoElement;
					
					// Each group gets a fresh details object whose height is matched to the ratio
					// of that group's first video element.
					VideoExportDetails exportData = GetExportData();
					exportData.height = GetProportionalHeight(videoElement);

					if (!movieProcessor.CreateExportJob((ElementGroup)groups[i], this.exportPath, fileName,
						exportData, audioData)) 
					{
						failures.Add((ElementGroup)groups[i]);
					}
				}
			}

			// Builds a message such as "The following Groups failed to export: A, B. See Log for
			// more details.", with a comma after every label except the last.
			if (failures.Count > 0) 
			{
				string mssg = "The following Groups failed to export: ";
				for (int i2 = 0; i2 < failures.Count; i2++) 
				{
					ElementGroup grp = (ElementGroup)failures[i2];
					mssg += grp.Label;
					if (i2 < failures.Count - 1)
						mssg += ", ";
				}

				mssg += ". See Log for more details.";
				MessageBox.Show(mssg, "Error");
			}

			// The options are saved and the form closes whether or not any job failed.
			SaveConfig();

			this.Close();
		}

		private VideoExportDetails GetExportData()
		{
			// Copies the current option fields into a new object. The quality sent is qualityEnum
			// cast back to int.
			VideoExportDetails exportData = new VideoExportDetails();
			exportData.codec = mCodec;
			exportData.quality = (int)qualityEnum;
			exportData.width = mWidth;
			exportData.height = mHeight;
			exportData.fieldData = mFieldInfo;
			exportData.useAlpha = mUseAlpha;
			exportData.exportFrameRate = mExportFrameRate;

			return exportData;
		}

		/// <summary>
		/// Keeps the chosen height when the source ratio equals mRatio exactly. Otherwise it
		/// derives the height from mWidth and rounds up any fraction that the cast cuts off. For
		/// example, width 1100 with a 16/9 source gives 618.75, so 619. A width of 0 gives 0.
		/// </summary>
		private long GetProportionalHeight(VideoElement currentVideo)
		{
			long height;
			float ratio = (((float)currentVideo.Width / (float)currentVideo.Height));
						
			// This is an exact float comparison, so a ratio that differs from mRatio only by
			// rounding still takes the computed branch.
			if(ratio != mRatio)
			{
				//adjust the export height to be proportional to the width
				height = (long)((float)mWidth / ratio);
				float error = ((float)mWidth / ratio) - height;
				if(error != 0)
				{
					height++;
				}
			}
			else
			{
				height = mHeight;
			}
			return height;
		}

		/// <summary>
		/// Cancelling the browser keeps the previous folder.
		/// </summary>
		private void folderButton_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
			if(folderBrowser.ShowDialog(this) == DialogResult.OK)
			{
				exportPath = folderBrowser.SelectedPath;
				this.directoryTextBox.Text = folderBrowser.SelectedPath;
			}
		}

		private void fullFrameRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			mFieldInfo = FieldData.Both;
		}

		private void field1RadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			mFieldInfo = FieldData.Field1;
		}

		private void field2RadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			mFieldInfo = FieldData.Field2;
		}

		/// <summary>
		/// With true, the box is shown only when there is exactly one group, and it is filled only
		/// when empty, so a name the user typed is kept. With false, the box is hidden and emptied,
		/// and the next switch to movie rebuilds the suggestion.
		/// </summary>
		private void SetFileName(bool set)
		{
			if(set == true)
			{
				if(groups == null)
				{
					return;
				}
				if(groups.Count == 1)
				{
					fileLabel.Visible = true;
					fileTextBox.Visible = true;
					if(fileTextBox.Text == "")
					{
						ElementGroup group  = (ElementGroup)groups[0];
						fileTextBox.Text = ((BasicItem)group).Name + "_GP-" + group.Label;
					}

				}
			}
			else
			{
				fileLabel.Visible = false;
				fileTextBox.Visible = false;
				fileTextBox.Text = "";
			}
		}

		/// <summary>
		/// Writes an ExportSettings key with one child key per option group. Any exception is
		/// swallowed, so a failed save gives no message.
		/// </summary>
		public void SaveConfig()
		{
			try
			{
				string path = (DriveManager.ConfigPath + @"\" + EXPORT_FILE) ;
				SettingsFile.Create(path);
					
				//This root node should in turn hold Catetgory Nodes, which then
				//hold the actual setting values;
				SettingsKey SE = SettingsFile.Settings; //This gets us the file root node
				SettingsKey exportSettings, typeNode, codecNode, 
					resolutionNode, folderNode, fieldNode, alphaNode, frameRateNode;

				exportSettings = SE.CreateSubKey("ExportSettings");
					
				//store the type
				typeNode = exportSettings.CreateSubKey("ExportType");
				typeNode.StoreSetting("Type", exportType.ToString());

				codecNode = exportSettings.CreateSubKey("Codec");
				codecNode.StoreSetting("Name", mCodec);
				codecNode.StoreSetting("Quality", mQuality);

				resolutionNode = exportSettings.CreateSubKey("Resolution");
				resolutionNode.StoreSetting("Specify", mSpecifyResolution);
				resolutionNode.StoreSetting("Width", mWidth);
				resolutionNode.StoreSetting("Height", mHeight);

				folderNode = exportSettings.CreateSubKey("ExportFolder");
				folderNode.StoreSetting("Directory", exportPath);

				fieldNode = exportSettings.CreateSubKey("FieldData");
				fieldNode.StoreSetting("Use", mFieldInfo.ToString());

				alphaNode = exportSettings.CreateSubKey("AlphaData");
				alphaNode.StoreSetting("UseAlpha", mUseAlpha);

				frameRateNode = exportSettings.CreateSubKey("FrameRate");
				frameRateNode.StoreSetting("Specify", mSpecifyFrameRate);
				// ExportFPS is written only for a positive custom rate; otherwise it is deleted,
				// so LoadConfig leaves the rate at 0.
				if (mSpecifyFrameRate && mExportFrameRate > 0)
				{
					frameRateNode.StoreSetting("ExportFPS", mExportFrameRate);
				}
				else
				{
					frameRateNode.DeleteSetting("ExportFPS", false);
				}

				//Save the settings
				SettingsFile.Update();
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Reads the options in a fixed order. Any exception stops the rest without a message, so
		/// later fields keep their defaults, and the child controls and summaries are left as they
		/// were.
		/// </summary>
		public void LoadConfig()
		{
			try
			{
				SettingsFile.Create(DriveManager.ConfigPath  + @"\" + EXPORT_FILE);
					
				//This root node should in turn hold Catetgory Nodes, which then
				//hold the actual setting values;
				SettingsKey exportSettings = SettingsFile.Settings; //This gets us the file root node
				SettingsKey typeNode, codecNode, resolutionNode, folderNode, fieldNode;

				//Get the Setting values
				exportSettings = SettingsFile.Settings.CreateSubKey("ExportSettings");
					
				typeNode = exportSettings.CreateSubKey("ExportType");
				
				String exportTypeString = typeNode.GetSetting("Type");
				// Setting Checked below fires the type handlers, which set exportType again and
				// call SetFileName.
				exportType = (ExportType)Enum.Parse(typeof(ExportType), exportTypeString);
				if(exportType == ExportType.Targa)
				{
					targaRadioButton.Checked = true;
				}
				else
				{
					qtRadioButton.Checked = true;
				}

				folderNode = exportSettings.CreateSubKey("ExportFolder");
				
				exportPath = folderNode.GetSetting("Directory");
				this.directoryTextBox.Text = exportPath;

				fieldNode = exportSettings.CreateSubKey("FieldData");
				// Falls back to "Both" when no field setting is stored.
				string fieldInfoString = fieldNode.GetSetting("Use", "Both");

				mFieldInfo = (FieldData)Enum.Parse(typeof(FieldData), fieldInfoString);

				if(mFieldInfo.ToString() == "Both")
				{
					fullFrameRadioButton.Checked= true;
				}
				else if(mFieldInfo.ToString() == "Field1")
				{
					field1RadioButton.Checked = true;
				}
				else
				{
					field2RadioButton.Checked = true;
				}

				codecNode = exportSettings.CreateSubKey("Codec");
				mCodec = codecNode.GetSetting("Name");
				mQuality = int.Parse(codecNode.GetSetting("Quality"));
				// The stored number is parsed back into the enum through its text form, keeping
				// qualityEnum in step with mQuality.
				qualityEnum = (CodecQuality)Enum.Parse(typeof(CodecQuality), mQuality.ToString());

				resolutionNode = exportSettings.CreateSubKey("Resolution");
				mSpecifyResolution = Boolean.Parse(resolutionNode.GetSetting("Specify"));
				ExportWidth = long.Parse(resolutionNode.GetSetting("Width"));
				ExportHeight = long.Parse(resolutionNode.GetSetting("Height"));

				// The ratio is recomputed only when both sizes are non-zero; for example, 1280 by
				// 720 gives about 1.778.
				if(ExportWidth != 0 && ExportHeight != 0)
				{
					mRatio = ((float)ExportWidth / (float)ExportHeight);
				}

				SettingsKey alphaNode = exportSettings.CreateSubKey("AlphaData");
				mUseAlpha = alphaNode.GetSetting("UseAlpha", false);

				SettingsKey frameRateNode = exportSettings.CreateSubKey("FrameRate");
				mSpecifyFrameRate = frameRateNode.GetSetting("Specify", false);
				// The stored rate is read as an int. A missing or non-positive rate turns the
				// custom-rate flag off again.
				if (mSpecifyFrameRate)
				{
					int fps = frameRateNode.GetSetting("ExportFPS", 0);
					if (fps > 0)
					{
						mExportFrameRate = fps;
					}
					else
					{
						mSpecifyFrameRate = false;					
					}
 				}
				// Falls back to Linear PCM, 48000 Hz, 2 channels and 16-bit samples when no audio
				// settings are stored.
				SettingsKey audioNode = exportSettings.CreateSubKey("Audio");
				mAudioFormat = audioNode.GetSetting("Format", "Linear PCM");
				mAudioFrequency = audioNode.GetSetting("Frequency", 48000);
				mAudioChannels = (Int16)audioNode.GetSetting("Channels", 2);
				mAudioSampleSize = (Int16)audioNode.GetSetting("SampleSize", 16);

				// Pushes the loaded values into the child controls before the summaries are drawn,
				// so both dialogs open showing what was loaded.
				SetVideoControlValues();
				SetAudioControlValues();
				UpdateVideoSummary();
				UpdateAudioSummary();
			}
			catch(Exception)
			{
			}
		}

		private void ExportOptionForm_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{

		}

		/// <summary>
		/// KeyPreview is on, so Escape closes the form even when a child control has focus, and it
		/// closes without saving the options.
		/// </summary>
		private void ExportOptionForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ( e.KeyCode == Keys.Escape )
			{

				this.Close();
			}
		}

		private void videoSettingsButton_Click(object sender, System.EventArgs e)
		{
			// Cancel leaves the fields unchanged; OK copies the control's values back and redraws
			// the summary.
			DialogResult result = mVideoDialog.ShowDialog(this);
			if(result == DialogResult.OK)
			{
                this.GetVideoControlValues();
				UpdateVideoSummary();
			}
		}

		private void audioSettingsButton_Click(object sender, System.EventArgs e)
		{
			try{
			// Unlike the video dialog, this one is shown without an owner, and any exception from
			// it is swallowed.
			DialogResult result = mAudioDialog.ShowDialog();
			if(result == DialogResult.OK)
			{
                this.GetAudioControlValues();
				UpdateAudioSummary();
			}
			}catch(Exception)
			{
			}
		}

		/// <summary>
		/// Does the reverse of SetVideoControlValues. It also overwrites mFieldInfo, which the
		/// field radio buttons set as well, without updating those buttons.
		/// </summary>
		private void GetVideoControlValues()
		{
            this.mFieldInfo = this.mVideoControl.SourceFieldData;
            this.mCodec = this.mVideoControl.Codec;
            this.mQuality = this.mVideoControl.Quality;
            // Casts the number straight to the enum so that qualityEnum matches mQuality.
            this.qualityEnum = (CodecQuality)this.mQuality;
            this.mUseAlpha = this.mVideoControl.UseAlpha;
            this.mSpecifyResolution = this.mVideoControl.SpecifyResolution;
            this.mWidth = this.mVideoControl.ExportWidth;
            this.mHeight = this.mVideoControl.ExportHeight;
            this.mRatio = mVideoControl.Ratio;
            this.mSpecifyFrameRate = mVideoControl.SpecifyFrameRate;
            this.mExportFrameRate = mVideoControl.ExportFrameRate;

		}

		private void GetAudioControlValues()
		{
			this.mAudioFormat = this.mAudioControl.Format;
			this.mAudioFrequency = this.mAudioControl.Frequency;
			this.mAudioSampleSize = this.mAudioControl.SampleSize;
			this.mAudioChannels = this.mAudioControl.Channels;
		}

		private void SetVideoControlValues()
		{
            this.mVideoControl.SourceFieldData = this.mFieldInfo;
            this.mVideoControl.Codec = this.mCodec;
            this.mVideoControl.Quality = this.mQuality;
            this.mVideoControl.UseAlpha = this.mUseAlpha;
            this.mVideoControl.SpecifyResolution = this.mSpecifyResolution;
            this.mVideoControl.ExportWidth = this.mWidth;
            this.mVideoControl.ExportHeight = this.mHeight;
            this.mVideoControl.Ratio = this.mRatio;
            this.mVideoControl.SpecifyFrameRate = this.mSpecifyFrameRate;
            this.mVideoControl.ExportFrameRate = this.mExportFrameRate;
		}

		private void SetAudioControlValues()
		{
			this.mAudioControl.Frequency = this.mAudioFrequency;
			this.mAudioControl.SampleSize = this.mAudioSampleSize;
			this.mAudioControl.Channels = this.mAudioChannels;
		}

		private void UpdateVideoSummary()
		{
			videoListBox.Items.Clear();

			videoListBox.Items.Add("Codec: " + mCodec);
			videoListBox.Items.Add("Quality: " + (qualityEnum.ToString()));
			videoListBox.Items.Add("Export Alpha: " + mUseAlpha.ToString());

			videoListBox.Items.Add("Custom Resolution: " + mSpecifyResolution.ToString());
			// Width and height are listed only when a custom resolution is on; the frame rate is
			// always listed, even when it is 0.
			if(mSpecifyResolution)
			{
				videoListBox.Items.Add("Width: " + mWidth);
				videoListBox.Items.Add("Height: " + mHeight);
			}
			videoListBox.Items.Add("Custom Frame Rate: " + mSpecifyFrameRate.ToString());
			videoListBox.Items.Add("Frame Rate: " + mExportFrameRate);
		}

		private void UpdateAudioSummary()
		{
			audioListBox.Items.Clear();

			audioListBox.Items.Add("Format: " + mAudioFormat);
			audioListBox.Items.Add("Sample Rate: " + mAudioFrequency);
			audioListBox.Items.Add("Sample Size: " + mAudioSampleSize);
			audioListBox.Items.Add("Channels: " + mAudioChannels);
		}


	}
}
