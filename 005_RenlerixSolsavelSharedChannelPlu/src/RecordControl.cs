using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Star.SettingsXpress;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	/// <summary>
	/// Summary description for RecordControl.
	/// </summary>
	public class RecordControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tbpGeneral;
		private System.Windows.Forms.TabPage tbpVideo;
		private System.Windows.Forms.TabPage tbpAudio;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		protected ElementRecordControl mAudioControl;
		protected ElementRecordControl mVideoControl;
		protected GeneralRecordOption mGeneralControl;

		protected delegate void BoolParameterDelegate(bool value);
		protected Renlerix.Utility.ILogger mLogger = new Renlerix.Utility.EmptyLogger();
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.Button btnCancel;
		protected IRecordController mRecordController;
		protected string mConfigurationPath;
		protected string mID;

		/// <summary>
		/// Visibility option for channel audio, will enable or disable audio tab is applicable
		/// </summary>
		public bool ShowAudio
		{
			set
			{
				mGeneralControl.RecordAudio = value;
				tbpAudio.Enabled = value;
				mAudioControl.CheckAllElements(value);
				// The General tab's element lists are rebuilt so they follow the new audio check
				// state.
				GetElementsForGeneral();
			}
			get
			{
				return mGeneralControl.RecordAudio;
			}
		}
		/// <summary>
		/// Visibility option for channel video, will enable or disable video tab is applicable
		/// </summary>
		public bool ShowVideo
		{
			set
			{
				mGeneralControl.RecordVideo = value;
				tbpVideo.Enabled = value;
				mVideoControl.CheckAllElements(value);
				// The General tab's element lists are rebuilt so they follow the new video check
				// state.
				GetElementsForGeneral();
			}
			get
			{
				return mGeneralControl.RecordVideo;
			}
		}
		/// <param name="index">the index of the video element</param>
		/// <param name="record">whether to record the element</param>
		public void SetRecordVideoElement(int index, bool record)
		{
			// Any exception from CheckElement is swallowed, so a bad index is silently ignored.
			try
			{
				mVideoControl.CheckElement(index,record);
			}
				// catch if the index is out of bounds
			catch{}
		}
		/// <param name="index">the index of the audio element</param>
		/// <param name="record">whether to record the element</param>
		public void SetRecordAudioElement(int index, bool record)
		{
			try
			{
				mAudioControl.CheckElement(index,record);
			}
				// catch if the index is out of bounds
			catch{}
		}
		
		protected Renlerix.Solsavel.Shared.RepositoryCommon.ElementGroup mGroup;
		/// <summary>
		/// The group being recorded, only set after Stop and Pull has been called
		/// </summary>
		public Renlerix.Solsavel.Shared.RepositoryCommon.ElementGroup Group
		{
			get
			{
				return mGroup;
			}
			set
			{
				mGroup = value;
			}
		}

		protected ArrayList mVideoElements;
		/// <summary>
		/// Gets the returned video elements, only after Stop and Pull has been pressed
		/// </summary>
		public ArrayList VideoElements
		{
			get
			{
				return mVideoElements;
			}
		}
		protected ArrayList mAudioElements;
		/// <summary>
		/// Gets the returned audio elements, only after Stop and Pull has been presssed
		/// </summary>
		public ArrayList AudioElements
		{
			get
			{
				return mAudioElements;
			}
		}

	    private System.Windows.Forms.Button btnCue;
	    /// <summary>
		/// The expiration date
		/// </summary>
		public DateTime ExpirationDate
		{
			get
			{
				return mGeneralControl.ExpirationDate;
			}
			set
			{
				mGeneralControl.ExpirationDate = value;
			}
		}

	    /// <summary>
		/// Settings Xpress for the AppDomain
		/// </summary>
		protected SettingsKey Key
		{
			get
			{ 
				// With an empty ID no settings subkey is created and null is returned; the
				// designer constructor leaves the ID empty.
				if(mID != String.Empty) 
				{
					// Each access creates or opens the System/RecordDialogs/<ID> chain, so every
					// control ID gets its own settings branch.
					SettingsKey retVal =  SettingsFile.Settings.CreateSubKey("System").
						CreateSubKey("RecordDialogs").CreateSubKey(mID); 
					return retVal;
				}
				else
				{
					return null;
				}
			}
		}
		#region Constructors
		/// <summary>
		/// Don't ever really use this... its for the visual designer.
		/// </summary>
		public RecordControl()
		{
			InitializeComponent();
			mID = String.Empty;
		}
		public RecordControl(IRecordController theController, string theID, 
			string theConfigurationFilePath)
		{
			InitializeComponent();
			mConfigurationPath = theConfigurationFilePath;
			mID = theID;
			mRecordController = theController;
			AddControls();
			// These setters use the tab controls, so they must run after AddControls; setting both
			// to true checks every element at start-up.
			this.ShowVideo = true;
			this.ShowAudio = true;
		}
		/// <summary>
		/// Thread Save setting of the Group ID (overwrites General Controls Group ID
		/// </summary>
		/// <param name="id"></param>
		public void SetGroupID(string id)
		{
			// Called from another thread, the update is queued to the UI thread with BeginInvoke
			// and this call returns before it is applied.
			if(this.InvokeRequired)
			{
				StringDelegate del = new StringDelegate(SetGroupID);
				this.BeginInvoke(del, new object[]{id});
			}
			else
			{
				mGeneralControl.GroupID = id;
			}
		}
		
		/// <summary>
		/// Initilizes the Controls and passed them off to the proper locations
		/// </summary>
		protected virtual void AddControls()
		{
			// Controls are only created if not already set, so a derived class can supply its own
			// before calling this.
			if(mAudioControl ==null)
			{
				mAudioControl = new ElementRecordControl(mRecordController.MaxAudio);
			}
			this.tbpAudio.Controls.Add(mAudioControl);
			mAudioControl.Dock = DockStyle.Fill;
			if(mVideoControl ==null)
			{
				mVideoControl = new ElementRecordControl(mRecordController.MaxVideo);
			}
			this.tbpVideo.Controls.Add(mVideoControl);
			mVideoControl.Dock = DockStyle.Fill;
			if(mGeneralControl ==null)
			{
				mGeneralControl = new GeneralRecordOption();
			}
			this.tbpGeneral.Controls.Add(mGeneralControl);
			// Gives the general options control a back reference to this panel.
			mGeneralControl.RecordParent = this;
			mGeneralControl.Dock = DockStyle.Fill;
		}
		#endregion
		 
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
		 
		#region Component Designer generated code
		/// <summary>
		/// Sets the logger to log all output
		/// </summary>
		/// <param name="logger">the logger to log to</param>
		public void SetLogger(Renlerix.Utility.ILogger logger)
		{
			if(logger!=null)
			{
				mLogger = logger;
			}
		}
		/// <summary>
		/// To be called by the parent control before the window closes
		/// -stops the recording if currently recording
		/// </summary>
		/// <returns>
		/// true if the parent control should close, false if can't close now
		/// </returns>
		public bool HandleClose()
		{
			// The Video tab is selected before the check, so a tab change runs
			// SetSelectedFromGeneral first.
			tabControl1.SelectedTab = tbpVideo;
			this.tabControl1.Invalidate();
			if(mRecordController.IsRecording)
			{
				if(MessageBox.Show(this,"Would you like to cancel recording?","Cancel Record",
					MessageBoxButtons.YesNo)==DialogResult.No)
				{
					return false;
				}
				else
				{
					// Cancel shows its own message on failure, and the method still returns true
					// so the parent closes.
					Cancel();
				}
			}
			return true;
		}
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnStart = new System.Windows.Forms.Button();
			this.btnStop = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tbpGeneral = new System.Windows.Forms.TabPage();
			this.tbpVideo = new System.Windows.Forms.TabPage();
			this.tbpAudio = new System.Windows.Forms.TabPage();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnCue = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnStart
			// 
			this.btnStart.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnStart.Location = new System.Drawing.Point(248, 432);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(88, 23);
			this.btnStart.TabIndex = 3;
			this.btnStart.Text = "Start";
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// btnStop
			// 
			this.btnStop.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnStop.Enabled = false;
			this.btnStop.Location = new System.Drawing.Point(344, 432);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(88, 23);
			this.btnStop.TabIndex = 4;
			this.btnStop.Text = "Stop";
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// panel1
			// 
			this.panel1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.panel1.Controls.Add(this.tabControl1);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(696, 424);
			this.panel1.TabIndex = 2;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tbpGeneral);
			this.tabControl1.Controls.Add(this.tbpVideo);
			this.tabControl1.Controls.Add(this.tbpAudio);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(696, 424);
			this.tabControl1.TabIndex = 1;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tbpGeneral
			// 
			this.tbpGeneral.Location = new System.Drawing.Point(4, 22);
			this.tbpGeneral.Name = "tbpGeneral";
			this.tbpGeneral.Size = new System.Drawing.Size(688, 398);
			this.tbpGeneral.TabIndex = 2;
			this.tbpGeneral.Text = "General";
			// 
			// tbpVideo
			// 
			this.tbpVideo.Location = new System.Drawing.Point(4, 22);
			this.tbpVideo.Name = "tbpVideo";
			this.tbpVideo.Size = new System.Drawing.Size(688, 398);
			this.tbpVideo.TabIndex = 2;
			this.tbpVideo.Text = "Video Options";
			// 
			// tbpAudio
			// 
			this.tbpAudio.Location = new System.Drawing.Point(4, 22);
			this.tbpAudio.Name = "tbpAudio";
			this.tbpAudio.Size = new System.Drawing.Size(688, 398);
			this.tbpAudio.TabIndex = 2;
			this.tbpAudio.Text = "Audio Options";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnCancel.Enabled = false;
			this.btnCancel.Location = new System.Drawing.Point(440, 432);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(88, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnCue
			// 
			this.btnCue.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnCue.Location = new System.Drawing.Point(152, 432);
			this.btnCue.Name = "btnCue";
			this.btnCue.Size = new System.Drawing.Size(88, 23);
			this.btnCue.TabIndex = 6;
			this.btnCue.Text = "Record Ready";
			this.btnCue.Click += new System.EventHandler(this.btnCue_Click);
			// 
			// RecordControl
			// 
			this.Controls.Add(this.btnCue);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.btnStart);
			this.Name = "RecordControl";
			this.Size = new System.Drawing.Size(696, 472);
			this.Load += new System.EventHandler(this.RecordControl_Load);
			this.panel1.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Reset Element List is used when the channels are changed, 
		/// it will remove all of the existing elements.
		/// </summary>
		public void ResetElementList()
		{
			if(mAudioControl!=null)
			{
				mAudioControl.ResetInputList();
				// After clearing the inputs every element is unchecked, so nothing from the
				// previous channels stays selected.
				mAudioControl.CheckAllElements(false);
			}
			if(mVideoControl!=null)
			{
				mVideoControl.ResetInputList();
				mVideoControl.CheckAllElements(false);
			}
		}
		public ChannelRecordArgs GetRecordArgs()
		{
			return CreateRecordArgs();
		}
		/// <summary>
		/// Creates the RecordArgs from the UI 
		/// </summary>
		protected virtual ChannelRecordArgs CreateRecordArgs()
		{
			// A media type that is not enabled is passed as null rather than as an empty list.
			ArrayList audioElements = null;
			ArrayList videoElements = null;
			if(mGeneralControl.RecordAudio)
			{
				audioElements = mAudioControl.ElementBundles;
			}
			if(mGeneralControl.RecordVideo)
			{
				videoElements = mVideoControl.ElementBundles;
			}
			ChannelRecordArgs theArgs = new ChannelRecordArgs(audioElements, videoElements, 
				mGroup);
			return theArgs;
		}

		/// <summary>
		/// Gathers all the necessary information into one ChannelRecordArgs
		/// </summary>
		/// <returns>the ChannelRecordArgs</returns>
		protected  ChannelRecordArgs GatherInfo()
		{
			// The group comes from the General tab and may be null; label and ID checks only run
			// when it is not.
			mGroup = mGeneralControl.Group;
			// This also copies General tab selections to the element tabs when General is the
			// active tab.
			GetElements(false);
			if(mGroup!=null)
			{
				if(mGroup.Label.Length==0)
				{
					throw new Exception("Group id cannot be Null, please choose another id");
				}
				if(!mRecordController.IsValidID(mGroup.Label))
				{
					throw new Exception("Group id is currently being used by another group, please choose another id");
				}
			}
			ChannelRecordArgs retVal = CreateRecordArgs();
			// Validation is left to ChannelRecordArgs; any exception it throws reaches the
			// caller's catch block.
			retVal.Validate();
			return retVal;
		}
		private void btnCue_Click(object sender, System.EventArgs e)
		{
		    this.CueRecord();
		}
		/// <summary>
		/// Does all of the checks of the fields, gets the arguments and calls the Cue method
		/// on the RecordController
		/// 
		/// -Thread safe
		/// </summary>
		public virtual void CueRecord()
		{
			// The call is queued to the UI thread and returns at once, so callers on other threads
			// see no result or error.
			if(this.InvokeRequired)
			{
				EmptyDelegate del = new EmptyDelegate(CueRecord);
				this.BeginInvoke(del);
				return;
			}
			CueRecord(true);
		}

        /// <summary>
        /// Public version of Cue record, must ensure that you have sent the needed commands to the channels that you would
        /// need to record.
        /// </summary>
        /// <param name="changeCursor"></param>
        public virtual void CueRecord(bool changeCursor)
        {
            try
            {
                if (changeCursor)
                {
                    this.Cursor = Cursors.WaitCursor;
                }
                if (mRecordController.IsRecording)
                {
                    MessageBox.Show("Already Recording");
                    return;
                }
                ChannelRecordArgs recordArgs = GatherInfo();
                mRecordController.RecordCue(recordArgs);
            }
            catch (Exception ex)
            {
                // Every failure is shown, logged and then rolled back with Reset(false), which
                // clears the group and element lists.
                MessageBox.Show(ex.Message);
                mLogger.LogException(ex);
                Reset(false);
            }
            finally
            {
                if (changeCursor)
                {
                    this.Cursor = Cursors.Default;
                }
            }
        }

		private void btnStart_Click(object sender, System.EventArgs e)
		{
			StartRecord();
		}

		/// <summary>
		/// Does all of the checks of the fields, gets the arguments and calls the Start method
		/// on the RecordController
		/// 
		/// -Thread safe
		/// </summary>
		public virtual void StartRecord()
		{
			try
			{
				// The check sits inside the try, but the early return still runs finally, which
				// only sets the cursor on the UI thread.
				if(this.InvokeRequired)
				{
					EmptyDelegate del = new EmptyDelegate(StartRecord);
					this.BeginInvoke(del);
					return;
				}
				this.Cursor = Cursors.WaitCursor;
				if(mRecordController.IsRecording)
				{
					MessageBox.Show("Already Recording");
					return;
				}
				// A cued record only needs starting; otherwise arguments are gathered and
				// recording starts straight away.
				if(!mRecordController.IsRecordCued)
				{
					ChannelRecordArgs recArgs = GatherInfo();
					mRecordController.Record(recArgs);
				}
				else
				{
					mRecordController.StartRecord();
				}
				// Only Stop and Cancel stay usable while recording; Reset turns them back.
				btnStop.Enabled = true;
				btnCancel.Enabled = true;
				btnCue.Enabled = false;
				btnStart.Enabled = false;
				// Jumping back to the General tab runs GetElementsForGeneral through the tab
				// change handler.
				this.tabControl1.SelectedIndex = 0;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				mLogger.LogException(ex);
				Reset(false);
			}
			finally
			{
				if(!this.InvokeRequired)
				{
					this.Cursor = Cursors.Default;
				}
			}
		}

		private void btnStop_Click(object sender, System.EventArgs e)
		{
			StopRecord();
		}

		/// <summary>
		/// Does all of the checks of the fields, gets the arguments and calls the Stop method
		/// on the RecordController
		/// 
		/// -Thread safe
		/// </summary>
		public virtual void StopRecord()
		{
			try
			{
				if(this.InvokeRequired)
				{
					EmptyDelegate del = new EmptyDelegate(StopRecord);
					this.BeginInvoke(del);
					return;
				}
				mRecordController.Stop();
				// Elements are read after Stop so the Group, VideoElements and AudioElements
				// properties hold the recorded results.
				mAudioElements = mRecordController.AudioElements;
				mVideoElements = mRecordController.VideoElements;
				Reset(true);
			}
			catch(Exception ex)
			{
				mLogger.LogException(ex);
				MessageBox.Show(this,ex.Message);
				Reset(false);
			}
            finally
            {
                if (!this.InvokeRequired)
                {
                    // Auto increment
                    mGeneralControl.IncrementGroupID();
                    // The group ID is incremented and settings saved even when Stop fails, so the next
                    // record uses a new ID.
                    SaveConfig();
                }
            }
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Cancel();
		}

		/// <summary>
		/// Cancels the recording
		/// </summary>
		protected virtual void Cancel()
		{
			try
			{
				// Cancelling when idle is reported to the user as an error instead of being
				// ignored.
				if(!mRecordController.IsRecording)
				{
					throw new Exception("Not Recording");
				}
				mRecordController.Cancel();
				Reset(false);
			}
			catch(Exception ex)
			{
				mLogger.LogException(ex);
				MessageBox.Show(this,ex.Message);
			}
		}
		/// <summary>
		/// Resets all of the controls to prepare to start a new record
		/// </summary>
		protected virtual void Reset(bool success)
		{
			btnCue.Enabled = true;
			btnStart.Enabled = true;
			btnStop.Enabled = false;
            btnCancel.Enabled = false;

			// Only a failed or cancelled record drops the results; a successful stop keeps them
			// for the caller.
			if(!success)
			{
				mAudioElements = null;
				mVideoElements = null;
				mGroup = null;
			}
            // The controller is told whether the record succeeded before the cursor is restored.
            mRecordController.CleanUp(success);
            this.Cursor = Cursors.Default;
		}
		private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 is the General tab: opening it pulls state from the element tabs, leaving it
			// pushes state back to them.
			if(tabControl1.SelectedIndex ==0 )
			{
				GetElementsForGeneral(); 
			}
			else
			{
				SetSelectedFromGeneral();
			}
		}

		/// <summary>
		/// Sets the general control settings to match the state of the channel specific tabs
		/// </summary>
		public void GetElementsForGeneral()
		{
			mGeneralControl.AudioElementData = mAudioControl.ElementData;
			mGeneralControl.VideoElementData = mVideoControl.ElementData;
		}
		/// <summary>
		/// Sets the states of the channel specific tabs to match the state of the general control
		/// </summary>
		public void SetSelectedFromGeneral()
		{
			mAudioControl.IndexValues = mGeneralControl.AudioIndexes;
			mVideoControl.IndexValues = mGeneralControl.VideoIndexes;
		}

		/// <summary>
		/// Pulls the elements from the audio and video tabs
		/// </summary>
		/// <param name="ignoreEnabled">whether to ignore the enabled portion of the general tab</param>
		protected void GetElements(bool ignoreEnabled)
		{
			if(tabControl1.SelectedIndex==0)
			{
				SetSelectedFromGeneral();
			}
			// A disabled media type gives an empty list rather than null, unlike CreateRecordArgs.
			if(ignoreEnabled||mGeneralControl.RecordVideo)
			{
				mVideoElements = RecordBundle.GetElementsFromBundleList(mVideoControl.ElementBundles);
			}
			else
			{
				mVideoElements = new ArrayList();
			}

			if(ignoreEnabled||mGeneralControl.RecordAudio)
			{
				mAudioElements = RecordBundle.GetElementsFromBundleList(mAudioControl.ElementBundles);
			}
			else
			{
				mAudioElements = new ArrayList();
			}
		}

	
        /// <summary>
        /// Set the paramter for creating a group
        /// </summary>
        /// <param name="enabled">whether to create a group or not</param>
        /// <remarks>
        /// thread safe
        /// </remarks>
        public void SetCreateGroupOption(bool enabled)
		{
			if(this.InvokeRequired)
			{
				BoolParameterDelegate del = new BoolParameterDelegate(SetCreateGroupOption);
				this.BeginInvoke(del, new object[]{enabled});
				return;
			}
			mGeneralControl.CreateGroup = enabled;
		}

		protected void SaveConfig()
		{
			// Settings are only saved when an ID and path were given to the constructor; the
			// designer constructor leaves the path null.
			if((mID!=null)&&(mConfigurationPath!=null))
			{
				// The settings file is prepared for the path before the General, Video and Audio
				// controls save under the same key.
				SettingsFile.Create(mConfigurationPath);
				mGeneralControl.SaveConfig(this.Key, mConfigurationPath);
				mVideoControl.SaveConfig(this.Key, mConfigurationPath);
				mAudioControl.SaveConfig(this.Key, mConfigurationPath);
			}
		}
		protected void LoadConfig()
		{
			if((mID!=null)&&(mConfigurationPath!=null))
			{
				SettingsFile.Create(mConfigurationPath);
				mGeneralControl.LoadConfig(this.Key, mConfigurationPath);
				mVideoControl.LoadConfig(this.Key, mConfigurationPath);
				mAudioControl.LoadConfig(this.Key, mConfigurationPath);
			}
		}

		/// <summary>
		/// Called to update the default name field ONLY - Not persitant
		/// </summary>
		/// <param name="name"></param>
		/// <param name="description"></param>
		public void UpdateDefaultNames(string name, string description)
		{
			try
			{
				// Current selections are refreshed first so the name and description go to the
				// right elements.
				GetElements(false);
				mAudioControl.UpdateElementsNameAndDescription(name, description);
				mVideoControl.UpdateElementsNameAndDescription(name, description);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this,ex.Message);
				mLogger.LogException(ex);
			}
		}
		
		private void RecordControl_Load(object sender, System.EventArgs e)
		{
			// Settings load before the time display and meters go to the controller and before the
			// General tab is synced.
			LoadConfig();
			mRecordController.ControlComponents(mGeneralControl.TimeDisplay, 
				mGeneralControl.MeterBank);
			GetElementsForGeneral();
		}
	}
}
