/*
 * Collects the recording options for a channel: whether to create a new element group and its ID,
 * name, description and expiry; whether to record audio and video; and which audio and video
 * elements are checked. It also exposes its audio meter bank and timecode display to its owner.
 * The owning RecordControl is assigned through RecordParent. The owner fills the two element lists
 * through the data setters and reads the checked state back through the index properties. The
 * checkboxes and the update button call back into that owner, and the group and record settings
 * are stored and restored under a "Group" settings subkey.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Star.SettingsXpress;

using Renlerix.Utility;
using Renlerix.Solsavel.Shared.RepositoryCommon;

using ColorProgressBar;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	/// <summary>
	/// Summary description for GeneralRecordOption.
	/// </summary>
	public class GeneralRecordOption : System.Windows.Forms.UserControl
	{
		#region XML Tags
		/// <summary>
		/// These setting names are used under the Group subkey by both SaveConfig and LoadConfig,
		/// so renaming one stops previously saved values from being read back.
		/// </summary>
		protected const string GroupEnabledXML = "GroupEnabled";
		protected const string GroupXML = "Group";
		protected const string IdXML = "ID";
		protected const string NameXML = "Name";
		protected const string DescriptionXML = "Description";
		protected const string VideoEnabledXML = "VideoEnabled";
		protected const string AudioEnabledXML = "AudioEnabled";
		#endregion

		/// <summary>
		/// A reference to the timecode display
		/// </summary>
		protected TimeCodeDisplay mTimeCode;
		/// <summary>
		/// The owning record control stays null until it is assigned, and the checkbox and button
		/// handlers skip their callbacks while it is null.
		/// </summary>
		public RecordControl RecordParent
		{
			get{return mParent;}
			set{mParent = value;}
		}

		/// <summary>
		/// Write-only: assigning replaces the whole audio list, and assigning null just empties it.
		/// </summary>
		public ArrayList AudioElementData
		{
			set{UpdateItems(lstAudioElements,value);}
		}

		public ArrayList VideoElementData
		{
			set{UpdateItems(lstVideoElements,value);}
		}

		/// <summary>
		/// Returns one flag per audio list entry, computed from the list by ElementRecordControl.
		/// </summary>
		public bool [] AudioIndexes
		{
			get
			{
				return ElementRecordControl.GetIndexValues(lstAudioElements);
			}
		}

		public bool [] VideoIndexes
		{
			get
			{
				return ElementRecordControl.GetIndexValues(lstVideoElements);
			}
		}

		public bool RecordAudio
		{
			get{return ckbRecordAudio.Checked;}
			set{ckbRecordAudio.Checked = value;}
		}

		public bool RecordVideo
		{
			get{return ckbRecordVideo.Checked;}
			set{ckbRecordVideo.Checked = value;}
		}

		public MeterBank MeterBank
		{
			get{return meterBank1;}
		}

		public TimeCodeDisplay TimeDisplay
		{
			get{return mTimeCode;}
		}

		public bool CreateGroup
		{
			get{return basicAddElementControl1.NewGroup;}
			set{basicAddElementControl1.NewGroup=value;}
		}

		public ElementGroup Group
		{
			get{return GetGroup();}
		}

		public string GroupID
		{
			get{return basicAddElementControl1.UserDefinedID;}
			set{basicAddElementControl1.UserDefinedID = value;}
		}

		public DateTime ExpirationDate
		{
			get{return basicAddElementControl1.ExpirationDate;}
			// The time of day is dropped, so an afternoon time on a given day is stored as
			// midnight of that day.
			set{basicAddElementControl1.ExpirationDate = value.Date;}
		}

        protected System.Windows.Forms.GroupBox grpAudioBars;
        protected RecordControl mParent =null;
        private ColorProgressBar.MeterBank meterBank1;
        private System.Windows.Forms.GroupBox grpVideo;
        private System.Windows.Forms.CheckBox ckbRecordVideo;
        private System.Windows.Forms.GroupBox grpAudio;
        private System.Windows.Forms.CheckBox ckbRecordAudio;
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.CheckedListBox lstVideoElements;
        private System.Windows.Forms.CheckedListBox lstAudioElements;
        private System.Windows.Forms.Button btnUpdateDefault;
        private Renlerix.Solsavel.Shared.RepositoryCommon.BasicAddElementControl basicAddElementControl1;


		public GeneralRecordOption()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            // Group creation starts switched off after designer setup.
            basicAddElementControl1.NewGroup = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.mTimeCode = new Renlerix.Utility.TimeCodeDisplay();
            this.grpAudioBars = new System.Windows.Forms.GroupBox();
            this.meterBank1 = new ColorProgressBar.MeterBank();
            this.grpVideo = new System.Windows.Forms.GroupBox();
            this.lstVideoElements = new System.Windows.Forms.CheckedListBox();
            this.ckbRecordVideo = new System.Windows.Forms.CheckBox();
            this.grpAudio = new System.Windows.Forms.GroupBox();
            this.lstAudioElements = new System.Windows.Forms.CheckedListBox();
            this.ckbRecordAudio = new System.Windows.Forms.CheckBox();
            this.btnUpdateDefault = new System.Windows.Forms.Button();
            this.basicAddElementControl1 = new Renlerix.Solsavel.Shared.RepositoryCommon.BasicAddElementControl();
            this.grpAudioBars.SuspendLayout();
            this.grpVideo.SuspendLayout();
            this.grpAudio.SuspendLayout();
            this.SuspendLayout();
            // 
            // mTimeCode
            // 
            this.mTimeCode.EnableContextMenu = false;
            this.mTimeCode.Frame = 0;
            this.mTimeCode.FrameRate = Renlerix.Utility.TimeCode.FrameRates.FPS_30;
            this.mTimeCode.Location = new System.Drawing.Point(144, 194);
            this.mTimeCode.Name = "mTimeCode";
            this.mTimeCode.Size = new System.Drawing.Size(134, 32);
            this.mTimeCode.TabIndex = 0;
            this.mTimeCode.TabStop = false;
            // 
            // grpAudioBars
            // 
            this.grpAudioBars.Controls.Add(this.meterBank1);
            this.grpAudioBars.Location = new System.Drawing.Point(453, 16);
            this.grpAudioBars.Name = "grpAudioBars";
            this.grpAudioBars.Size = new System.Drawing.Size(200, 210);
            this.grpAudioBars.TabIndex = 0;
            this.grpAudioBars.TabStop = false;
            this.grpAudioBars.Text = "Audio";
            // 
            // meterBank1
            // 
            this.meterBank1.AutoScaleFont = true;
            this.meterBank1.BorderSize = 8;
            this.meterBank1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.meterBank1.DrawBorder = true;
            this.meterBank1.Flat = false;
            this.meterBank1.GrnToYelDBFS = -20;
            this.meterBank1.GroupSize = 2;
            this.meterBank1.Location = new System.Drawing.Point(3, 16);
            this.meterBank1.MinimumDBFS = -60;
            this.meterBank1.Name = "meterBank1";
            this.meterBank1.NumberSegments = 32;
            this.meterBank1.NumMeters = 4;
            this.meterBank1.PeakIndicator = true;
            this.meterBank1.ScaleResolution = 5;
            this.meterBank1.ScaleTicksPerLable = 2;
            this.meterBank1.ScaleWidth = 34;
            this.meterBank1.SegmentedMeters = false;
            this.meterBank1.ShowDBFSLabel = true;
            this.meterBank1.ShowScale = true;
            this.meterBank1.Size = new System.Drawing.Size(194, 191);
            this.meterBank1.SpaceBetweenGroups = 55;
            this.meterBank1.SpaceBetweenMeters = 10;
            this.meterBank1.TabIndex = 0;
            this.meterBank1.TabStop = false;
            this.meterBank1.YelToRedDBFS = 6;
            // 
            // grpVideo
            // 
            this.grpVideo.Controls.Add(this.lstVideoElements);
            this.grpVideo.Location = new System.Drawing.Point(8, 241);
            this.grpVideo.Name = "grpVideo";
            this.grpVideo.Size = new System.Drawing.Size(320, 152);
            this.grpVideo.TabIndex = 7;
            this.grpVideo.TabStop = false;
            // 
            // lstVideoElements
            // 
            this.lstVideoElements.CheckOnClick = true;
            this.lstVideoElements.Location = new System.Drawing.Point(10, 16);
            this.lstVideoElements.Name = "lstVideoElements";
            this.lstVideoElements.Size = new System.Drawing.Size(302, 124);
            this.lstVideoElements.TabIndex = 7;
            // 
            // ckbRecordVideo
            // 
            this.ckbRecordVideo.Checked = true;
            this.ckbRecordVideo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbRecordVideo.Location = new System.Drawing.Point(20, 237);
            this.ckbRecordVideo.Name = "ckbRecordVideo";
            this.ckbRecordVideo.Size = new System.Drawing.Size(104, 20);
            this.ckbRecordVideo.TabIndex = 6;
            this.ckbRecordVideo.Text = "Record Video";
            this.ckbRecordVideo.CheckedChanged += new System.EventHandler(this.ckbRecordVideo_CheckedChanged);
            // 
            // grpAudio
            // 
            this.grpAudio.Controls.Add(this.lstAudioElements);
            this.grpAudio.Location = new System.Drawing.Point(336, 241);
            this.grpAudio.Name = "grpAudio";
            this.grpAudio.Size = new System.Drawing.Size(320, 152);
            this.grpAudio.TabIndex = 9;
            this.grpAudio.TabStop = false;
            // 
            // lstAudioElements
            // 
            this.lstAudioElements.CheckOnClick = true;
            this.lstAudioElements.Location = new System.Drawing.Point(8, 16);
            this.lstAudioElements.Name = "lstAudioElements";
            this.lstAudioElements.Size = new System.Drawing.Size(304, 124);
            this.lstAudioElements.TabIndex = 9;
            // 
            // ckbRecordAudio
            // 
            this.ckbRecordAudio.Checked = true;
            this.ckbRecordAudio.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckbRecordAudio.Location = new System.Drawing.Point(346, 237);
            this.ckbRecordAudio.Name = "ckbRecordAudio";
            this.ckbRecordAudio.Size = new System.Drawing.Size(104, 20);
            this.ckbRecordAudio.TabIndex = 8;
            this.ckbRecordAudio.Text = "Record Audio";
            this.ckbRecordAudio.CheckedChanged += new System.EventHandler(this.ckbRecordAudio_CheckedChanged);
            // 
            // btnUpdateDefault
            // 
            this.btnUpdateDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdateDefault.Location = new System.Drawing.Point(8, 16);
            this.btnUpdateDefault.Name = "btnUpdateDefault";
            this.btnUpdateDefault.Size = new System.Drawing.Size(99, 23);
            this.btnUpdateDefault.TabIndex = 5;
            this.btnUpdateDefault.Text = "Update Elements";
            this.btnUpdateDefault.Click += new System.EventHandler(this.btnUpdateDefault_Click);
            // 
            // basicAddElementControl1
            // 
            this.basicAddElementControl1.CamioVirtualChannel = "A";
            this.basicAddElementControl1.Description = "";
            this.basicAddElementControl1.ElementName = "";
            this.basicAddElementControl1.ExpirationDate = new System.DateTime(2008, 9, 22, 0, 0, 0, 0);
            this.basicAddElementControl1.Location = new System.Drawing.Point(8, 48);
            this.basicAddElementControl1.Margin = new System.Windows.Forms.Padding(0);
            this.basicAddElementControl1.MinimumSize = new System.Drawing.Size(348, 143);
            this.basicAddElementControl1.Name = "basicAddElementControl1";
            this.basicAddElementControl1.NewGroup = false;
            this.basicAddElementControl1.ShowCreateGroupCheck = true;
            this.basicAddElementControl1.Size = new System.Drawing.Size(424, 143);
            this.basicAddElementControl1.TabIndex = 10;
            this.basicAddElementControl1.UserDefinedID = "";
            // 
            // GeneralRecordOption
            // 
            this.Controls.Add(this.basicAddElementControl1);
            this.Controls.Add(this.btnUpdateDefault);
            this.Controls.Add(this.ckbRecordAudio);
            this.Controls.Add(this.ckbRecordVideo);
            this.Controls.Add(this.grpAudio);
            this.Controls.Add(this.grpVideo);
            this.Controls.Add(this.grpAudioBars);
            this.Controls.Add(this.mTimeCode);
            this.Name = "GeneralRecordOption";
            this.Size = new System.Drawing.Size(664, 398);
            this.grpAudioBars.ResumeLayout(false);
            this.grpVideo.ResumeLayout(false);
            this.grpAudio.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Acts only when group creation is on and the ID is non-empty and parses as an Int64, so
		/// "41" becomes "42". A value that does not parse, such as "A7", is left unchanged.
		/// </summary>
		public void IncrementGroupID()
		{
			if(basicAddElementControl1.NewGroup&&basicAddElementControl1.UserDefinedID!=string.Empty)
			{
				bool success = false;
				long val=0;
				success = Int64.TryParse(basicAddElementControl1.UserDefinedID,out val);
				if(success)
				{
					val++;
					basicAddElementControl1.UserDefinedID = val.ToString();
				}
			}			
		}		
		#region Configuration File Save and Load Methods
		/// <summary>
		/// Name and Description are written only when non-empty, so an empty value writes nothing
		/// and a later load falls back to the placeholder defaults.
		/// </summary>
		public virtual void SaveConfig(Star.SettingsXpress.SettingsKey key,string theConfigurationFilePath)
		{
			SettingsKey groupKey = key.CreateSubKey(GroupXML);
			groupKey.StoreSetting(GroupEnabledXML,basicAddElementControl1.NewGroup);
			groupKey.StoreSetting(IdXML,basicAddElementControl1.UserDefinedID);
			if(basicAddElementControl1.ElementName!=string.Empty)
				groupKey.StoreSetting(NameXML,basicAddElementControl1.ElementName);
			if(basicAddElementControl1.Description!=string.Empty)
				groupKey.StoreSetting(DescriptionXML,basicAddElementControl1.Description);
			groupKey.StoreSetting(VideoEnabledXML,ckbRecordVideo.Checked);
			groupKey.StoreSetting(AudioEnabledXML,ckbRecordAudio.Checked);
			SettingsFile.Update();
		}

		/// <summary>
		/// Missing values fall back to these defaults: group creation off, ID "1", placeholder name
		/// and description, and both audio and video on. Setting the checkboxes can raise their
		/// CheckedChanged handlers, which update the list groups and the parent.
		/// </summary>
		public virtual void LoadConfig(Star.SettingsXpress.SettingsKey key,string theConfigurationFilePath)
		{
			SettingsKey groupKey = key.CreateSubKey(GroupXML);
			basicAddElementControl1.NewGroup = groupKey.GetSetting(GroupEnabledXML,false);
			basicAddElementControl1.UserDefinedID = groupKey.GetSetting(IdXML,"1");
			basicAddElementControl1.ElementName = groupKey.GetSetting(NameXML,"<Enter Name Here>");
			basicAddElementControl1.Description = groupKey.GetSetting(DescriptionXML,"<Enter Description Here>");
			ckbRecordVideo.Checked = groupKey.GetSetting(VideoEnabledXML,true);
			ckbRecordAudio.Checked = groupKey.GetSetting(AudioEnabledXML,true);
		}

        #endregion
		
		#region Local Methods
		/// <summary>
		/// Returns null when group creation is off. It also returns null after showing the error
		/// text if building the group throws.
		/// </summary>
		protected ElementGroup GetGroup()
		{
			try
			{
				if(!basicAddElementControl1.NewGroup) return null;
				
				ElementGroup group = new ElementGroup();
				// The group label is the user-entered ID, which IncrementGroupID advances between
				// uses.
				group.Label = basicAddElementControl1.UserDefinedID;
				
				((BasicItem)group).Name = basicAddElementControl1.ElementName;
				((BasicItem)group).Description = basicAddElementControl1.Description;
				group.ExpirationDate = basicAddElementControl1.ExpirationDate;
				return group;				
			}
			catch(Exception e)
			{
				MessageBox.Show(this,e.Message);
				return null;
			}
		}

		/// <summary>
		/// Returns this control's own timecode display whatever argument is passed.
		/// </summary>
		public TimeCodeDisplay GetTimeCodeDisplay(TimeCodeDisplay display)
		{

            return mTimeCode;
		}
		#endregion

		#region UI Control Events

		/// <summary>
		/// Keeps the video element list enabled only while video recording is checked, and mirrors
		/// the state into the parent's ShowVideo.
		/// </summary>
		private void ckbRecordVideo_CheckedChanged(object sender, EventArgs e)
		{
			grpVideo.Enabled = ckbRecordVideo.Checked;
			if(mParent!=null)
				mParent.ShowVideo = ckbRecordVideo.Checked;
		}

		private void ckbRecordAudio_CheckedChanged(object sender, EventArgs e)
		{
			// Same pattern as the video checkbox, applied to the audio list and the parent's
			// ShowAudio.
			grpAudio.Enabled = ckbRecordAudio.Checked;
			if(mParent!=null)
                mParent.ShowAudio = ckbRecordAudio.Checked;
 		}

		/// <summary>
		/// Does nothing without a parent. Otherwise it pushes the current name and description as
		/// defaults, and only then asks the parent to gather elements.
		/// </summary>
		private void btnUpdateDefault_Click(object sender, EventArgs e)
		{		
			if(mParent==null) return;
			mParent.UpdateDefaultNames(basicAddElementControl1.ElementName,basicAddElementControl1.Description);
			mParent.GetElementsForGeneral();
		}

		/// <summary>
		/// The list is cleared first, so repeated calls replace the entries rather than adding to
		/// them. Each check state is set at the index of the entry just added. Every entry must be
		/// an ElementData, or the foreach cast throws InvalidCastException.
		/// </summary>
		protected void UpdateItems(CheckedListBox list,ArrayList data)
		{
			list.Items.Clear();
			if(data==null) return;
			int idx = 0;
			foreach(ElementData item in data)
			{
				list.Items.Add(item);
				list.SetItemChecked(idx,item.Checked);
				idx++;
			}
		}
		#endregion
    }
}
