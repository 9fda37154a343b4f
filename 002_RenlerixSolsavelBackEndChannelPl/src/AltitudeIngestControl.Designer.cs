using System;
using System.Collections;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
    public class AltitudeIngestControl : Renlerix.Solsavel.Shared.ChannelPlugIn.IngestVideoElement
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.GroupBox grpProcessing;
        private System.Windows.Forms.CheckBox chkAlphaSeperateFile;
        private System.Windows.Forms.CheckBox chkStoreVideoAlphaSide;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cboContent;
        private System.Windows.Forms.ComboBox cboStandard;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cboBitDepth;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown numericUpDown1;
        private System.Windows.Forms.CheckBox chkCompressVideo;
        private Renlerix.TimeCode.TimeCodeEditor tceThumbnailFrame;
        private System.Windows.Forms.Label lblThumbnailFrame;
        private System.Windows.Forms.CheckBox chkStamp;
        int jobPriority;
        private System.Windows.Forms.ComboBox priorityComboBox;
        private System.Windows.Forms.Label label13;
        Renlerix.Solsavel.Shared.RepositoryCommon.BasicAddElementControl baec;


        public AltitudeIngestControl()
                {
                    InitializeComponent();
                    this.DialogTitle = "Ingest Control";
                    this.mJobFactory = new AltitudeIngestJobFactory();
                    cboStandard.DataSource = Enum.GetNames(typeof(VideoStandard));
                    cboContent.DataSource = Enum.GetNames(typeof(Renlerix.Solsavel.Shared.RepositoryCommon.ElementContent));
                    cboStandard.SelectedIndex = 2;
                    cboContent.SelectedIndex = 3;
                    basicAddElementControl2.ExpirationDate = Renlerix.Solsavel.Shared.BackEndCommon.AppMOFactory.AppMO.ExpirationDate;
                }



        public VideoStandard VideoStandard
        {
            set
            {
                cboStandard.Text = value.ToString();
                tceThumbnailFrame.FrameRate = AltitudeChannelDefiner.Instance.TCFrameRateFromStandard(value);
            }
        }

        public long ThumbnailFrame
        {
            set
            {
                tceThumbnailFrame.Frame = value;
            }
        }

        public int CompressionRate
        {
            set
            {
                numericUpDown1.Value = value;
            }
        }

        public bool CompressVideo
        {
            set
            {
                chkCompressVideo.Checked = value;
            }
        }

        protected override void SubmitClicked()
        {
            try
            {
                if (basicAddElementControl2.NewGroup && basicAddElementControl2.UserDefinedID.Length == 0)
                    throw new Exception("Group id cannot be Null, please choose another id");

                AltitudeIngestJob job = (AltitudeIngestJob)CreateJob();
                job.SourceFileAction = "none";

                if (ValidateJob(job))
                {
                    mAgent.AddPrioritizedJob(job);
                    System.Windows.Forms.MessageBox.Show("Ingest Job added to ingesting queue.");
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

        protected override Renlerix.Jobframework.Job CreateJob()
        {
            try
            {
                Renlerix.Utility.Options.OptionCollection mOptions = new Renlerix.Utility.Options.OptionCollection();

                Renlerix.Utility.Options.StringOption startFileOption =
                    Renlerix.Utility.Options.OptionMap.Instance.GetOption("SF")
                    as Renlerix.Utility.Options.StringOption;
                startFileOption.Value = txtStartFile.Text;
                mOptions.AddOption(startFileOption);

                Renlerix.Utility.Options.StringOption endFileOption =
                    Renlerix.Utility.Options.OptionMap.Instance.GetOption("EF")
                    as Renlerix.Utility.Options.StringOption;
                endFileOption.Value = txtEndFile.Text;
                mOptions.AddOption(endFileOption);

                Renlerix.Utility.Options.StringOption jobFolderOption =
                    Renlerix.Utility.Options.OptionMap.Instance.GetOption("JF")
                    as Renlerix.Utility.Options.StringOption;
                jobFolderOption.Value = lblFolder.Text;
                mOptions.AddOption(jobFolderOption);

                Renlerix.Utility.Options.StringOption elementName =
                    Renlerix.Utility.Options.OptionMap.Instance.GetOption("NA")
                    as Renlerix.Utility.Options.StringOption;
                elementName.Value = basicAddElementControl2.ElementName;
                mOptions.AddOption(elementName);

                Renlerix.Utility.Options.StringOption description =
                    Renlerix.Utility.Options.OptionMap.Instance.GetOption("DS")
                    as Renlerix.Utility.Options.StringOption;
                description.Value = basicAddElementControl2.Description;
                mOptions.AddOption(description);

                Renlerix.Utility.Options.BoolOption interlace =
                    Renlerix.Utility.Options.OptionMap.Instance.GetOption("IF")
                    as Renlerix.Utility.Options.BoolOption;
                interlace.Value = cbOddEven.Text.Equals("Even");
                mOptions.AddOption(interlace);

                Renlerix.Utility.Options.BoolOption stampOption = Renlerix.Utility.Options.OptionMap.Instance.GetOption("SR")
                    as Renlerix.Utility.Options.BoolOption;
                stampOption.Value = this.chkStamp.Checked;
                mOptions.AddOption(stampOption);

                Renlerix.Utility.Options.BoolOption createGroup = Renlerix.Utility.Options.OptionMap.Instance.GetOption("CG")
                    as Renlerix.Utility.Options.BoolOption;
                createGroup.Value = basicAddElementControl2.NewGroup;
                mOptions.AddOption(createGroup);

                Renlerix.Utility.Options.DateTimeOption ExpirationDate = Renlerix.Utility.Options.OptionMap.Instance.GetOption("EX")
                    as Renlerix.Utility.Options.DateTimeOption;
                ExpirationDate.Value = basicAddElementControl2.ExpirationDate;
                mOptions.AddOption(ExpirationDate);

                Renlerix.Utility.Options.StringOption cvcOption = Renlerix.Utility.Options.OptionMap.Instance.GetOption("CVC")
                    as Renlerix.Utility.Options.StringOption;
                cvcOption.Value = basicAddElementControl2.CamioVirtualChannel;
                mOptions.AddOption(cvcOption);

                if (createGroup.Value == true)
                {
                    if (basicAddElementControl2.UserDefinedID != "")
                    {
                        Renlerix.Utility.Options.ArrayListOption groupList;
                        ArrayList groupIds = new ArrayList();
                        groupList = Renlerix.Utility.Options.OptionMap.Instance.GetOption("GP") as Renlerix.Utility.Options.ArrayListOption;
                        groupIds.Add(basicAddElementControl2.UserDefinedID);
                        groupList.Value = groupIds;
                        mOptions.AddOption(groupList);
                    }
                }

                #region Compression Tab

                int Compression = (int)numericUpDown1.Value;
                bool bCompression = chkCompressVideo.Checked;

                Renlerix.Utility.Options.BoolOption compressionOption = Renlerix.Utility.Options.OptionMap.Instance.GetOption("CE") as Renlerix.Utility.Options.BoolOption;
                compressionOption.Value = bCompression;

                mOptions.AddOption(compressionOption);



                if (bCompression == true)
                {
                    // Set the Video Compression Value
                    Renlerix.Utility.Options.IntOption videoOption = Renlerix.Utility.Options.OptionMap.Instance.GetOption("VC") as Renlerix.Utility.Options.IntOption;
                    videoOption.Value = Compression;
                    mOptions.AddOption(videoOption);

                    // Set the Alpha Compression Value
                    Renlerix.Utility.Options.IntOption alphaOption = Renlerix.Utility.Options.OptionMap.Instance.GetOption("AC") as Renlerix.Utility.Options.IntOption;
                    alphaOption.Value = Compression;
                    mOptions.AddOption(alphaOption);
                }

                Renlerix.Utility.Options.BoolOption seperateFileOption
                            = Renlerix.Utility.Options.OptionMap.Instance.GetOption("AS") as Renlerix.Utility.Options.BoolOption;
                seperateFileOption.Value = this.chkAlphaSeperateFile.Checked;
                mOptions.AddOption(seperateFileOption);

                Renlerix.Utility.Options.BoolOption storeVideoOption = Renlerix.Utility.Options.OptionMap.Instance.GetOption("SV") as Renlerix.Utility.Options.BoolOption;
                storeVideoOption.Value = this.chkStoreVideoAlphaSide.Checked;
                mOptions.AddOption(storeVideoOption);

                Renlerix.Utility.Options.IntOption depthOption = Renlerix.Utility.Options.OptionMap.Instance.GetOption("BD") as Renlerix.Utility.Options.IntOption;
                depthOption.Value = System.Convert.ToInt32(cboBitDepth.Text);
                mOptions.AddOption(depthOption);

                Renlerix.Utility.Options.StringListOption contentOption = Renlerix.Utility.Options.OptionMap.Instance.GetOption("FC")
                    as Renlerix.Utility.Options.StringListOption;
                ((Renlerix.Utility.Options.StringOption)contentOption).Value = cboContent.SelectedItem as string;
                mOptions.AddOption(contentOption);

                Renlerix.Utility.Options.StringListOption standardOption =
                    Renlerix.Utility.Options.OptionMap.Instance.GetOption("VS")
                    as Renlerix.Utility.Options.StringListOption;
                ((Renlerix.Utility.Options.StringOption)standardOption).Value = cboStandard.SelectedItem as string;
                mOptions.AddOption(standardOption);


                #endregion

                Renlerix.Utility.Options.LongOption thumbnailFrame = Renlerix.Utility.Options.OptionMap.Instance.GetOption("TF")
                    as Renlerix.Utility.Options.LongOption;
                thumbnailFrame.Value = tceThumbnailFrame.Frame;
                mOptions.AddOption(thumbnailFrame);

                Renlerix.Utility.Options.IntOption priorityOption = Renlerix.Utility.Options.OptionMap.Instance.GetOption("PR") as Renlerix.Utility.Options.IntOption;
                priorityOption.Value = jobPriority;
                mOptions.AddOption(priorityOption);

                return mJobFactory.BuildJob(mOptions);
            }
            catch (Exception)
            {
                return null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.baec = new Renlerix.Solsavel.Shared.RepositoryCommon.BasicAddElementControl();
            this.chkStamp = new System.Windows.Forms.CheckBox();
            this.grpProcessing = new System.Windows.Forms.GroupBox();
            this.tceThumbnailFrame = new Renlerix.TimeCode.TimeCodeEditor();
            this.chkCompressVideo = new System.Windows.Forms.CheckBox();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.cboBitDepth = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.cboStandard = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cboContent = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chkStoreVideoAlphaSide = new System.Windows.Forms.CheckBox();
            this.chkAlphaSeperateFile = new System.Windows.Forms.CheckBox();
            this.lblThumbnailFrame = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.priorityComboBox = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.grpMetaData.SuspendLayout();
            this.grpSpec.SuspendLayout();
            this.grpProcessing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.SuspendLayout();
            // 
            // grpMetaData
            // 
            this.grpMetaData.Location = new System.Drawing.Point(16, 174);
            this.grpMetaData.Size = new System.Drawing.Size(472, 167);
            // 
            // btnSubmit
            // 
            this.btnSubmit.Location = new System.Drawing.Point(200, 488);
            // 
            // linkLabel1
            // 
            this.linkLabel1.Location = new System.Drawing.Point(384, 488);
            // 
            // baec
            // 
            this.baec.CamioVirtualChannel = "A";
            this.baec.Description = "";
            this.baec.ElementName = "";
            this.baec.ExpirationDate = new System.DateTime(2007, 10, 9, 15, 37, 20, 499);
            this.baec.Location = new System.Drawing.Point(0, 0);
            this.baec.Margin = new System.Windows.Forms.Padding(0);
            this.baec.MinimumSize = new System.Drawing.Size(348, 143);
            this.baec.Name = "baec";
            this.baec.NewGroup = false;
            this.baec.ShowCreateGroupCheck = true;
            this.baec.Size = new System.Drawing.Size(392, 143);
            this.baec.TabIndex = 0;
            this.baec.UserDefinedID = "";
            // 
            // chkStamp
            // 
            this.chkStamp.Location = new System.Drawing.Point(288, 48);
            this.chkStamp.Name = "chkStamp";
            this.chkStamp.Size = new System.Drawing.Size(104, 20);
            this.chkStamp.TabIndex = 11;
            this.chkStamp.Text = "Stamp Frames";
            // 
            // grpProcessing
            // 
            this.grpProcessing.Controls.Add(this.tceThumbnailFrame);
            this.grpProcessing.Controls.Add(this.chkCompressVideo);
            this.grpProcessing.Controls.Add(this.numericUpDown1);
            this.grpProcessing.Controls.Add(this.label12);
            this.grpProcessing.Controls.Add(this.cboBitDepth);
            this.grpProcessing.Controls.Add(this.label11);
            this.grpProcessing.Controls.Add(this.label9);
            this.grpProcessing.Controls.Add(this.cboStandard);
            this.grpProcessing.Controls.Add(this.label6);
            this.grpProcessing.Controls.Add(this.cboContent);
            this.grpProcessing.Controls.Add(this.label5);
            this.grpProcessing.Controls.Add(this.chkStoreVideoAlphaSide);
            this.grpProcessing.Controls.Add(this.chkAlphaSeperateFile);
            this.grpProcessing.Controls.Add(this.chkStamp);
            this.grpProcessing.Controls.Add(this.lblThumbnailFrame);
            this.grpProcessing.Location = new System.Drawing.Point(16, 347);
            this.grpProcessing.Name = "grpProcessing";
            this.grpProcessing.Size = new System.Drawing.Size(472, 128);
            this.grpProcessing.TabIndex = 1;
            this.grpProcessing.TabStop = false;
            this.grpProcessing.Text = "Processing Settings";
            // 
            // tceThumbnailFrame
            // 
            this.tceThumbnailFrame.Address = "00:00:00.00";
            this.tceThumbnailFrame.Frame = ((long)(0));
            this.tceThumbnailFrame.FrameRate = Renlerix.TimeCode.TimeCodeEditor.TCFrameRate.DF30;
            this.tceThumbnailFrame.Location = new System.Drawing.Point(88, 88);
            this.tceThumbnailFrame.Name = "tceThumbnailFrame";
            this.tceThumbnailFrame.Size = new System.Drawing.Size(100, 20);
            this.tceThumbnailFrame.TabIndex = 19;
            // 
            // chkCompressVideo
            // 
            this.chkCompressVideo.Checked = true;
            this.chkCompressVideo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCompressVideo.Location = new System.Drawing.Point(288, 64);
            this.chkCompressVideo.Name = "chkCompressVideo";
            this.chkCompressVideo.Size = new System.Drawing.Size(120, 20);
            this.chkCompressVideo.TabIndex = 18;
            this.chkCompressVideo.Text = "Compress Video";
            this.chkCompressVideo.CheckStateChanged += new System.EventHandler(this.chkCompressVideo_CheckStateChanged);
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDown1.Location = new System.Drawing.Point(88, 16);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(48, 20);
            this.numericUpDown1.TabIndex = 17;
            this.numericUpDown1.Tag = "";
            this.numericUpDown1.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(168, 16);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(40, 16);
            this.label12.TabIndex = 16;
            this.label12.Text = "Depth";
            this.label12.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // cboBitDepth
            // 
            this.cboBitDepth.Items.AddRange(new object[] {
            "8",
            "10"});
            this.cboBitDepth.Location = new System.Drawing.Point(208, 16);
            this.cboBitDepth.Name = "cboBitDepth";
            this.cboBitDepth.Size = new System.Drawing.Size(48, 21);
            this.cboBitDepth.TabIndex = 15;
            this.cboBitDepth.Text = "8";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(32, 64);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(56, 16);
            this.label11.TabIndex = 14;
            this.label11.Text = "Standard";
            this.label11.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(32, 40);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 16);
            this.label9.TabIndex = 13;
            this.label9.Text = "Content";
            this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // cboStandard
            // 
            this.cboStandard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStandard.Location = new System.Drawing.Point(88, 64);
            this.cboStandard.Name = "cboStandard";
            this.cboStandard.Size = new System.Drawing.Size(168, 21);
            this.cboStandard.TabIndex = 12;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(72, 16);
            this.label6.TabIndex = 5;
            this.label6.Text = "Compression";
            this.label6.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // cboContent
            // 
            this.cboContent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboContent.Location = new System.Drawing.Point(88, 40);
            this.cboContent.Name = "cboContent";
            this.cboContent.Size = new System.Drawing.Size(168, 21);
            this.cboContent.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(136, 16);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 24);
            this.label5.TabIndex = 3;
            this.label5.Text = "Mbs";
            // 
            // chkStoreVideoAlphaSide
            // 
            this.chkStoreVideoAlphaSide.Location = new System.Drawing.Point(288, 24);
            this.chkStoreVideoAlphaSide.Name = "chkStoreVideoAlphaSide";
            this.chkStoreVideoAlphaSide.Size = new System.Drawing.Size(160, 20);
            this.chkStoreVideoAlphaSide.TabIndex = 1;
            this.chkStoreVideoAlphaSide.Text = "Store Video on Alpha Side";
            // 
            // chkAlphaSeperateFile
            // 
            this.chkAlphaSeperateFile.Location = new System.Drawing.Point(288, 8);
            this.chkAlphaSeperateFile.Name = "chkAlphaSeperateFile";
            this.chkAlphaSeperateFile.Size = new System.Drawing.Size(176, 20);
            this.chkAlphaSeperateFile.TabIndex = 0;
            this.chkAlphaSeperateFile.Text = "Alpha in Seperate File";
            // 
            // lblThumbnailFrame
            // 
            this.lblThumbnailFrame.BackColor = System.Drawing.Color.Transparent;
            this.lblThumbnailFrame.Location = new System.Drawing.Point(-8, 88);
            this.lblThumbnailFrame.Name = "lblThumbnailFrame";
            this.lblThumbnailFrame.Size = new System.Drawing.Size(96, 23);
            this.lblThumbnailFrame.TabIndex = 20;
            this.lblThumbnailFrame.Text = "Thumbnail Frame";
            this.lblThumbnailFrame.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(0, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 23);
            this.label10.TabIndex = 0;
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(0, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 23);
            this.label8.TabIndex = 0;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(0, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 23);
            this.label7.TabIndex = 0;
            // 
            // comboBox2
            // 
            this.comboBox2.Location = new System.Drawing.Point(0, 0);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(121, 21);
            this.comboBox2.TabIndex = 0;
            // 
            // priorityComboBox
            // 
            this.priorityComboBox.FormattingEnabled = true;
            this.priorityComboBox.Items.AddRange(new object[] {
            "High",
            "Normal",
            "Low"});
            this.priorityComboBox.Location = new System.Drawing.Point(104, 495);
            this.priorityComboBox.Name = "priorityComboBox";
            this.priorityComboBox.Size = new System.Drawing.Size(75, 21);
            this.priorityComboBox.TabIndex = 15;
            this.priorityComboBox.SelectedIndexChanged += new System.EventHandler(this.priorityComboBox_SelectedIndexChanged);
            this.priorityComboBox.SelectedIndex = this.priorityComboBox.Items.IndexOf("Normal");
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(21, 500);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(58, 13);
            this.label13.TabIndex = 16;
            this.label13.Text = "Job Priority";
            // 
            // AltitudeIngestControl
            // 
            this.Controls.Add(this.label13);
            this.Controls.Add(this.priorityComboBox);
            this.Controls.Add(this.grpProcessing);
            this.DialogTitle = "Ingest Control";
            this.Name = "AltitudeIngestControl";
            this.Controls.SetChildIndex(this.grpMetaData, 0);
            this.Controls.SetChildIndex(this.grpSpec, 0);
            this.Controls.SetChildIndex(this.btnSubmit, 0);
            this.Controls.SetChildIndex(this.linkLabel1, 0);
            this.Controls.SetChildIndex(this.grpProcessing, 0);
            this.Controls.SetChildIndex(this.priorityComboBox, 0);
            this.Controls.SetChildIndex(this.label13, 0);
            this.grpMetaData.ResumeLayout(false);
            this.grpSpec.ResumeLayout(false);
            this.grpSpec.PerformLayout();
            this.grpProcessing.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void chkCompressVideo_CheckStateChanged(object sender, EventArgs e)
        {
            numericUpDown1.Enabled = chkCompressVideo.Checked;
        }
        #endregion

        private void priorityComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (priorityComboBox.SelectedIndex)
            {
                case 0:
                    jobPriority = 1;
                    break;

                case 1:
                    jobPriority = 10;
                    break;

                case 2:
                    jobPriority = 20;
                    break;
            }

        }


    }
}
