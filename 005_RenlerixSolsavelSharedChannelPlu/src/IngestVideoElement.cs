/*
 * Hosts an ingest panel for a numbered sequence of files: the user picks a start file and an end
 * file in one folder, and the two picks are kept consistent with each other. Submit reads the
 * entered values through the overridable GetControlValues, checks the file range, and then
 * disables the input groups. CreateJob, ValidateJob and GetControlValues are virtual hooks; the
 * base versions do nothing beyond returning an empty job or true. The static ShowControlDialog
 * methods pick a channel service provider from the repository list, get an ingest control from it
 * and show that control in a dialog. The job list agent set through Agent is cloned for the batch
 * window and the job queue window.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Jobframework;
using Renlerix.Utility;
using Renlerix.Solsavel.Shared.AppUtility;


namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	public class IngestVideoElement : GenericOKCancelControl
	{
		/// <summary>
		/// Shows or hides the create group check box of the element options
		/// </summary>
		public bool ShowCreateGroup
		{
			get{return basicAddElementControl2.ShowCreateGroupCheck;}
			set{basicAddElementControl2.ShowCreateGroupCheck = value;}
		}
		protected ILogger mLogger;
		protected GroupBox grpMetaData;
		protected GroupBox grpSpec;
		protected Label label1;
		protected TextBox txtStartFile;
		protected Label label2;
		protected TextBox txtEndFile;
		protected Button btnSelectFiles;
		protected RadioButton rbFrameData;
		protected RadioButton rbFieldData;
		protected ComboBox cbOddEven;
		protected BasicAddElementControl basicAddElementControl2;
		protected Label label4;
		protected Button cmdEndFileSelect;
		protected System.Windows.Forms.Label lblFolder;
		protected System.Windows.Forms.Button btnSubmit;
		private System.ComponentModel.IContainer components;
		protected JobListAgent mAgent;
		protected string mStartFile;
		protected string mEndFile;
		protected bool mKeepGoing;
		protected ElementGroup mElementGroup;
		protected System.Windows.Forms.Label label3;
		protected System.Windows.Forms.Timer TestTimer;

        protected string stringGroupID = "";

		protected bool mCreateGroup;
		protected long mAutomatedGroupIDCounter;
		protected IJobFactory mJobFactory;
		protected System.Windows.Forms.LinkLabel batchLinkLabel;
		protected System.Windows.Forms.LinkLabel linkLabel1;
		protected RepositoryClient mRepoClient;

		/// <summary>
		/// Optional job list agent, used for batch submissions and the job queue view.
		/// Setting a new agent stops polling of the previous one.
		/// </summary>
		public JobListAgent Agent
		{
			set
			{
				if(mAgent!=null)
				{
					mAgent.StopPolling();
				}
				mAgent = value;
			}
		}
		/// <summary>
		/// Logger used by the control.
		/// </summary>
		public ILogger Logger
		{
			get{return mLogger;}
			set{mLogger = value;}
		}
		/// <summary>
		/// Factory used by controls which create jobs.
		/// </summary>
		public IJobFactory Factory
		{
			get{return mJobFactory;}
			set{mJobFactory = value;}
		}
		
		/// <summary>
		/// The default delimiters '_' and '-' are not used by this class itself; they are only
		/// passed to the batch job window.
		/// </summary>
		protected char mIngestTagDelimeter = '_';
		public char IngestTagDelimeter
		{
			set{mIngestTagDelimeter = value;}
		}

		protected char mIngestValueDelimeter = '-';
		public char IngestValueDelimeter
		{
			set{mIngestValueDelimeter = value;}
		}
		/// <summary>
		/// Element created by this control; currently always NULL.
		/// </summary>
		public VideoElement VideoElementCreated
		{
			get
			{
                return null;
			}
		}
			
		public IngestVideoElement()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// This is captured after InitializeComponent, so it records the designer size of 512
			// by 536.
			mDefaultSize = this.Size;
			DialogTitle = "Ingest Video Element";
			mIcon = IconFactory.IngestVideoIcon;
			mLogger = EmptyLoggerFactory.GetFromMORepo().CreateNewLogger("ChannelPlugin","IngestVideoElement");

            //Set Up Repository client
            string repositoryUrl = RemotingUrlBuilder.TCPUrl("127.0.0.1",RemotingConsts.DefaultTCPPort);
            // The repository client connects over TCP remoting to the local loopback address on
            // the default port.
            RemotingRepositoryObjectFactory factory = new RemotingRepositoryObjectFactory(repositoryUrl);
            mRepoClient = new RepositoryClient(factory,true);  
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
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
			this.components = new System.ComponentModel.Container();
			this.grpMetaData = new System.Windows.Forms.GroupBox();
			this.basicAddElementControl2 = new Renlerix.Solsavel.Shared.RepositoryCommon.BasicAddElementControl();
			this.grpSpec = new System.Windows.Forms.GroupBox();
			this.batchLinkLabel = new System.Windows.Forms.LinkLabel();
			this.label3 = new System.Windows.Forms.Label();
			this.lblFolder = new System.Windows.Forms.Label();
			this.cbOddEven = new System.Windows.Forms.ComboBox();
			this.rbFieldData = new System.Windows.Forms.RadioButton();
			this.rbFrameData = new System.Windows.Forms.RadioButton();
			this.btnSelectFiles = new System.Windows.Forms.Button();
			this.txtEndFile = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtStartFile = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.cmdEndFileSelect = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.btnSubmit = new System.Windows.Forms.Button();
			this.TestTimer = new System.Windows.Forms.Timer(this.components);
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.grpMetaData.SuspendLayout();
			this.grpSpec.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpMetaData
			// 
			this.grpMetaData.Controls.Add(this.basicAddElementControl2);
			this.grpMetaData.Location = new System.Drawing.Point(16, 192);
			this.grpMetaData.Name = "grpMetaData";
			this.grpMetaData.Size = new System.Drawing.Size(472, 152);
			this.grpMetaData.TabIndex = 0;
			this.grpMetaData.TabStop = false;
			this.grpMetaData.Text = "Element Options";
			// 
			// basicAddElementControl2
			// 
			this.basicAddElementControl2.Description = "";
			this.basicAddElementControl2.ElementName = "";
			this.basicAddElementControl2.ExpirationDate = new System.DateTime(2004, 2, 27, 14, 14, 53, 250);
			this.basicAddElementControl2.Location = new System.Drawing.Point(8, 15);
			this.basicAddElementControl2.Name = "basicAddElementControl2";
			this.basicAddElementControl2.NewGroup = false;
			this.basicAddElementControl2.ShowCreateGroupCheck = true;
			this.basicAddElementControl2.Size = new System.Drawing.Size(408, 129);
			this.basicAddElementControl2.TabIndex = 0;
			this.basicAddElementControl2.UserDefinedID = "";
			// 
			// grpSpec
			// 
			this.grpSpec.Controls.Add(this.batchLinkLabel);
			this.grpSpec.Controls.Add(this.label3);
			this.grpSpec.Controls.Add(this.lblFolder);
			this.grpSpec.Controls.Add(this.cbOddEven);
			this.grpSpec.Controls.Add(this.rbFieldData);
			this.grpSpec.Controls.Add(this.rbFrameData);
			this.grpSpec.Controls.Add(this.btnSelectFiles);
			this.grpSpec.Controls.Add(this.txtEndFile);
			this.grpSpec.Controls.Add(this.label2);
			this.grpSpec.Controls.Add(this.txtStartFile);
			this.grpSpec.Controls.Add(this.label1);
			this.grpSpec.Controls.Add(this.cmdEndFileSelect);
			this.grpSpec.Controls.Add(this.label4);
			this.grpSpec.Location = new System.Drawing.Point(16, 16);
			this.grpSpec.Name = "grpSpec";
			this.grpSpec.Size = new System.Drawing.Size(472, 152);
			this.grpSpec.TabIndex = 1;
			this.grpSpec.TabStop = false;
			this.grpSpec.Text = "Input Specifications";
			// 
			// batchLinkLabel
			// 
			this.batchLinkLabel.Location = new System.Drawing.Point(360, 120);
			this.batchLinkLabel.Name = "batchLinkLabel";
			this.batchLinkLabel.TabIndex = 10;
			this.batchLinkLabel.TabStop = true;
			this.batchLinkLabel.Text = "Batch Job Detect";
			this.batchLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.batchLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.batchLinkLabel_LinkClicked);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(296, 28);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 24);
			this.label3.TabIndex = 9;
			this.label3.Text = "Field Dominance";
			// 
			// lblFolder
			// 
			this.lblFolder.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblFolder.Location = new System.Drawing.Point(72, 80);
			this.lblFolder.Name = "lblFolder";
			this.lblFolder.Size = new System.Drawing.Size(392, 24);
			this.lblFolder.TabIndex = 8;
			// 
			// cbOddEven
			// 
			this.cbOddEven.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbOddEven.Items.AddRange(new object[] {
														   "Odd",
														   "Even"});
			this.cbOddEven.Location = new System.Drawing.Point(393, 24);
			this.cbOddEven.Name = "cbOddEven";
			this.cbOddEven.Size = new System.Drawing.Size(72, 21);
			this.cbOddEven.TabIndex = 7;
			// 
			// rbFieldData
			// 
			this.rbFieldData.Location = new System.Drawing.Point(296, 56);
			this.rbFieldData.Name = "rbFieldData";
			this.rbFieldData.Size = new System.Drawing.Size(80, 16);
			this.rbFieldData.TabIndex = 6;
			this.rbFieldData.Text = "Field Data";
			this.rbFieldData.Visible = false;
			this.rbFieldData.CheckedChanged += new System.EventHandler(this.rbFieldData_CheckedChanged);
			// 
			// rbFrameData
			// 
			this.rbFrameData.Checked = true;
			this.rbFrameData.Location = new System.Drawing.Point(360, 64);
			this.rbFrameData.Name = "rbFrameData";
			this.rbFrameData.Size = new System.Drawing.Size(104, 16);
			this.rbFrameData.TabIndex = 5;
			this.rbFrameData.TabStop = true;
			this.rbFrameData.Text = "Frame Data";
			this.rbFrameData.Visible = false;
			// 
			// btnSelectFiles
			// 
			this.btnSelectFiles.Location = new System.Drawing.Point(232, 24);
			this.btnSelectFiles.Name = "btnSelectFiles";
			this.btnSelectFiles.Size = new System.Drawing.Size(56, 20);
			this.btnSelectFiles.TabIndex = 4;
			this.btnSelectFiles.Text = "Select...";
			this.btnSelectFiles.Click += new System.EventHandler(this.btnSelectFiles_Click);
			// 
			// txtEndFile
			// 
			this.txtEndFile.Location = new System.Drawing.Point(72, 48);
			this.txtEndFile.Name = "txtEndFile";
			this.txtEndFile.ReadOnly = true;
			this.txtEndFile.Size = new System.Drawing.Size(160, 20);
			this.txtEndFile.TabIndex = 3;
			this.txtEndFile.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "End File";
			// 
			// txtStartFile
			// 
			this.txtStartFile.Location = new System.Drawing.Point(72, 24);
			this.txtStartFile.Name = "txtStartFile";
			this.txtStartFile.ReadOnly = true;
			this.txtStartFile.Size = new System.Drawing.Size(160, 20);
			this.txtStartFile.TabIndex = 1;
			this.txtStartFile.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Start File";
			// 
			// cmdEndFileSelect
			// 
			this.cmdEndFileSelect.Enabled = false;
			this.cmdEndFileSelect.Location = new System.Drawing.Point(232, 48);
			this.cmdEndFileSelect.Name = "cmdEndFileSelect";
			this.cmdEndFileSelect.Size = new System.Drawing.Size(56, 20);
			this.cmdEndFileSelect.TabIndex = 4;
			this.cmdEndFileSelect.Text = "Select...";
			this.cmdEndFileSelect.Click += new System.EventHandler(this.cmdEndFileSelect_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 84);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(48, 16);
			this.label4.TabIndex = 2;
			this.label4.Text = "Folder";
			// 
			// btnSubmit
			// 
			this.btnSubmit.AllowDrop = true;
			this.btnSubmit.Location = new System.Drawing.Point(216, 472);
			this.btnSubmit.Name = "btnSubmit";
			this.btnSubmit.Size = new System.Drawing.Size(64, 32);
			this.btnSubmit.TabIndex = 13;
			this.btnSubmit.Text = "Submit";
			this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
			// 
			// TestTimer
			// 
			this.TestTimer.Interval = 500;
			this.TestTimer.Tick += new System.EventHandler(this.TestTimer_Tick);
			// 
			// linkLabel1
			// 
			this.linkLabel1.Location = new System.Drawing.Point(384, 480);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.TabIndex = 14;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Show Job Queue";
			this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.BottomRight;
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// IngestVideoElement
			// 
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.btnSubmit);
			this.Controls.Add(this.grpSpec);
			this.Controls.Add(this.grpMetaData);
			this.Name = "IngestVideoElement";
			this.Size = new System.Drawing.Size(512, 536);
			this.Load += new System.EventHandler(this.IngestVideoElement_Load);
			this.grpMetaData.ResumeLayout(false);
			this.grpSpec.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The host dialog hides its own OK and Cancel buttons, so the control's Submit button
		/// drives the work. Any exception is shown in a message box and null is returned.
		/// </summary>
		public static VideoElement ShowControlDialog(IWin32Window win,bool showGroup, IngestVideoElement control)
		{
			try
			{
				GenericOKCancel p = new GenericOKCancel();
				p.ShowOKCancel=false;
				p.Control = control;
				control.ShowCreateGroup = showGroup;
				p.ShowDialog(win);
				return control.VideoElementCreated;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
				return null;
			}

		}

		public static VideoElement ShowControlDialog(IWin32Window win,bool showGroup)
		{
			try
			{
				GenericOKCancel p = new GenericOKCancel();
				p.ShowOKCancel=false;
				IngestVideoElement control;

				// Zero registered providers throws, exactly one is used directly, and two or more
				// are offered to the user in a selection dialog.
				ArrayList providers = ManagedObjectRepository.Instance.GetManagedObjectList("ChannelPlugIns");
				if(providers.Count==0)
				{
					throw new Exception("No Channel Service Providers defined");
				}
				else if(providers.Count==1)
				{
					// The `as` cast gives null when the single registered object is not an
					// IChannelServiceProvider, which leads to the error below.
					IChannelServiceProvider provider = providers[0] as IChannelServiceProvider;
					if(provider!=null)
					{
						control = provider.ChannelDefiner.IngestFactory.CreateIngestControl();
					}
					else
					{
						throw new Exception("Error accessing sole service provider");
					}
				}
				else
				{
					// This returns null when the user cancels the selection dialog. Using the null
					// control on the next lines then throws, and the catch below reports "Ingest
					// cancelled".
					control = CreateControlUserSelectServiceProvider(providers);
				}
                p.Control = control;
				control.ShowCreateGroup = showGroup;
				p.ShowDialog(win);
				return control.VideoElementCreated;
			}
			catch(Exception)
			{
				MessageBox.Show("Ingest cancelled");
				return null;
			}
		}
		/// <summary>
		/// Defered select of Service Provider
		/// </summary>
		/// <param name="serviceProviders"></param>
		/// <returns></returns>
		protected static IngestVideoElement CreateControlUserSelectServiceProvider(ArrayList serviceProviders)
		{
			SelectServiceProviderControl SPSelectControl = new SelectServiceProviderControl();
			SPSelectControl.Providers = serviceProviders;
			GenericOKCancel p = new GenericOKCancel();
			p.Control = SPSelectControl;
			p.Text = "Select Service Provider";
			// The selection dialog is shown without an owner window.
			DialogResult r = p.ShowDialog();
			if(r == DialogResult.OK)
			{
				IChannelServiceProvider serviceProvider = SPSelectControl.SelectedProvider;
				return serviceProvider.ChannelDefiner.IngestFactory.CreateIngestControl();
			}
			return null;
		}

		private void rbFieldData_CheckedChanged(object sender, System.EventArgs e)
		{
			// The Odd/Even choice is enabled only while field data is selected.
			cbOddEven.Enabled = rbFieldData.Checked;
		}

		private void IngestVideoElement_Load(object sender, System.EventArgs e)
		{
			// The combo box is a DropDownList, so only "Odd" or "Even" can be set. Odd is the
			// default on load.
			cbOddEven.Text = "Odd";
		}

		private void btnSelectFiles_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog fileDialog = new OpenFileDialog();
			if(fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
                txtStartFile.Text = System.IO.Path.GetFileName(fileDialog.FileName);
				lblFolder.Text = System.IO.Path.GetDirectoryName(fileDialog.FileName);
				// The full path is kept in mStartFile, while the text box shows only the file name
				// and the label shows the folder. The end-file button stays disabled until a start
				// file has been chosen.
				mStartFile = fileDialog.FileName;
				cmdEndFileSelect.Enabled = true;
				try
				{
					if(FileUtility.CheckFile(fileDialog.FileName))
					{
						// The end file is derived again when no end file exists yet (for example,
						// on the first pick), when it lies in another folder, or when RemoveDigits
						// gives different results for the two names.
						if (mEndFile == null || mEndFile.Length == 0 || 
                            System.IO.Path.GetDirectoryName(mEndFile)  != System.IO.Path.GetDirectoryName(mStartFile) ||
							FileUtility.RemoveDigits(txtStartFile.Text) != FileUtility.RemoveDigits(txtEndFile.Text))
						{
							mEndFile = FileUtility.GetHighestFileNameFromStartFile(mStartFile);
                            txtEndFile.Text = System.IO.Path.GetFileName(mEndFile);
						}
						else
						{
							// starting file is higher than last file
							if (FileUtility.GetFileNumber( txtStartFile.Text) > FileUtility.GetFileNumber(txtEndFile.Text))
							{
								mEndFile = mStartFile;
								txtEndFile.Text = txtStartFile.Text;
							}
						}
					}
					else
					{
						// When CheckFile returns false, the range is reduced to the start file
						// alone.
						mEndFile = mStartFile;
						txtEndFile.Text = txtStartFile.Text;
					}
				}
				catch(Exception ex)
				{
					// Errors here are logged only. The start file, folder and end-button state set
					// above remain in place.
					mLogger.LogException(ex);
				}
			}
		}

		private void cmdEndFileSelect_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog fileDialog = new OpenFileDialog();
			// The dialog opens in the start file's folder.
			fileDialog.InitialDirectory = lblFolder.Text;

			if(fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
                txtEndFile.Text = System.IO.Path.GetFileName(fileDialog.FileName);
				mEndFile = fileDialog.FileName;

				try
				{
                    string sstartFileName = System.IO.Path.GetFileNameWithoutExtension(mStartFile);
                    string sendFileName = System.IO.Path.GetFileNameWithoutExtension(mEndFile);

					// path changed
                    if (System.IO.Path.GetDirectoryName(fileDialog.FileName) != lblFolder.Text)
					{
						mStartFile = fileDialog.FileName;
                        txtStartFile.Text = System.IO.Path.GetFileName(fileDialog.FileName);
                        lblFolder.Text = System.IO.Path.GetDirectoryName(fileDialog.FileName);
					}
                    else if (FileUtility.RemoveDigits(sstartFileName) != FileUtility.RemoveDigits(sendFileName)
                        || FileUtility.GetFileNumber(sendFileName) < FileUtility.GetFileNumber(sstartFileName) )
                    {
                        mStartFile = fileDialog.FileName;
                        txtStartFile.Text = System.IO.Path.GetFileName(fileDialog.FileName);
                    }
				}
				catch(Exception ex)
				{
					mLogger.LogException(ex);
				}
			}		
		}

		/// <summary>
		/// Call this function in conjunction with SubmitClicked in the SubmitClicked()
		/// function.  Return a Job that can be submitted by the JobAgent
		/// </summary>
		/// <returns></returns>
		protected virtual Job CreateJob()
		{
			
			Job ingestJob = new Job();


			return ingestJob;
		}
		/// <summary>
		/// Override ValidateJob in this base call for application specific validation of what
		/// has been created by the CreateJob method
		/// </summary>
		/// <param name="job"></param>
		/// <returns></returns>
		protected virtual bool ValidateJob(Job job)
		{
			return true;
		}
		
		private void btnSubmit_Click(object sender, System.EventArgs e)
		{
			SubmitClicked();
			// This runs even when StartProcess failed, because StartProcess catches its own
			// exceptions. A numeric ID is advanced for the next submission, so "41" becomes "42".
			// A non-numeric ID is left unchanged and a warning is logged.
			if(basicAddElementControl2.NewGroup)
			{
				bool success=false;
				long newGroup;
				success = Int64.TryParse(basicAddElementControl2.UserDefinedID,out newGroup);
				if(success)
				{
					newGroup++;
					basicAddElementControl2.UserDefinedID = newGroup.ToString();
				}
				else
				{
					mLogger.LogWarning("Cannot Auto-Increment an Alpha-Numeric value");
				}
			}
		}
		
		protected virtual void SubmitClicked()
		{
			//Check for AutoKeep Going
			if(ModifierKeys == (Keys.Control|Keys.Alt))
			{
				mKeepGoing = true;
			}
			else
			{
                mKeepGoing = false;
			}
	
			StartProcess();

		}
		
		protected void StartProcess()
		{
			try
			{
				mLogger.LogInfo("Starting File Import");
				// GetControlValues runs first, so a subclass can fill mStartFile and mEndFile
				// before the range check. If either call throws, the submit button is not disabled
				// and the groups are re-enabled.
				GetControlValues();
				FileUtility.CheckFileRange(mStartFile, mEndFile);

				btnSubmit.Enabled = false;

				enableGroups(false);
			}
			catch(Exception ex)
			{
				mLogger.LogException(ex);
				MessageBox.Show(this,"Error: " + ex.Message ,"Import Error",MessageBoxButtons.OK,MessageBoxIcon.Hand);
				enableGroups(true);
			}			
		}

		protected void enableGroups(bool enable)
		{
			grpMetaData.Enabled = enable;
			grpSpec.Enabled = enable;
		}

		/// <summary>
		/// Client must get all the values on the page in this function.
		/// </summary>
		protected virtual void GetControlValues()
		{

		}

		private void TestTimer_Tick(object sender, System.EventArgs e)
		{
			// The timer switches itself off on the first tick that reaches this point, so each
			// enabling causes at most one restart, and only while keep-going is set.
			if(!TestTimer.Enabled)
			{
				return;
			}
			else
			{
				TestTimer.Enabled = false;

			}
			if(mKeepGoing)
			{
				StartProcess();
			}
		}
		
		protected virtual void batchLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			GenericOKCancel cOKCancel = new GenericOKCancel();
			cOKCancel.ShowOKCancel = false;
			BatchJobControl batchC = new BatchJobControl();
			// This requires Agent to have been set beforehand. The batch window gets its own clone
			// of the agent plus the current delimiters, and it opens modeless.
			batchC.SubmitListAgent=mAgent.Clone();
			batchC.IngestTagDelimeter = mIngestTagDelimeter;
			batchC.IngestValueDelimeter = mIngestValueDelimeter;
			cOKCancel.Control = batchC;
			cOKCancel.Show();
		}

		protected virtual void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// This also depends on Agent having been set. The job queue view receives a clone, not
			// the control's own agent.
			JobListViewControl.ShowJobList(mAgent.Clone());
		}
	}
}
