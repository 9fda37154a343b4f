/*
 * A WinForms control that edits one transition: its mode (cut, fade or wipe), a duration in
 * frames, a wipe softness and a wipe pattern file. When the user changes any of these, it raises a
 * matching event with no arguments, and listeners read the new value back through the properties.
 * Setting WipeFileLocation scans a directory with AltitudeWipeItemFactory and fills the image
 * combo with thumbnails matched by the number in each item's name. The chosen combo position then
 * picks an item from that list to build the current .wfx path. SetValues pushes stored settings
 * into the controls.
 */
#region using directives

using System;
using System.Windows.Forms;
using Renlerix.TimeCode;


#endregion // using directives

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
    public class AltitudeTransitionControl : UserControl
    {
        #region Public Events

        /// <summary>
        /// All four events use EmptyDelegate and pass nothing, so a handler has to query Mode,
        /// Duration, Softness or WipeFile to learn what changed.
        /// </summary>
        public event EmptyDelegate DurationChangedEvent;

        public event EmptyDelegate SoftnessChangedEvent;

        public event EmptyDelegate TransitionTypeChangedEvent;

        public event EmptyDelegate WipeFileChangedEvent;

        #endregion // Public Events

        #region Public Properties

        /// <summary>
        /// Casts the selected combo item back to the enum. The constructor always selects an item,
        /// so there is a selection to cast.
        /// </summary>
        public Renlerix.Solsavel.Shared.PublicStreams.TransitionModes Mode
        {
            get
            {
                return (Renlerix.Solsavel.Shared.PublicStreams.TransitionModes)cbTransitionTypes.SelectedItem;
            }
        }

        public int Softness
        {
            get
            {
                // Lies between 0 and 127, the NumericUpDown's default minimum and the maximum set
                // in InitializeComponent.
                return (int)nudSoftness.Value;
            }
        }

        public string WipeFileLocation
        {
            set
            {
                // A null value or the same path as before is ignored, so the directory is not
                // scanned again.
                if (!mWipeFileLocation.Equals(value) && value != null)
                {
                    mWipeFileLocation = value;
                    // The last path segment names the video format and chooses the prefix letter
                    // that comes before the number in each wipe name.
                    string[] temp = mWipeFileLocation.Split('\\');
                    // When the directory does not exist, the list, the combo and the prefix stay
                    // as they were.
                    if (System.IO.Directory.Exists(mWipeFileLocation))
                    {
                        AltitudeWipeItemFactory mAWIF = new AltitudeWipeItemFactory();
                        list = mAWIF.CreateWipeItems(mWipeFileLocation);
                        // For example, "...\Wipes\PAL" gives "p". An unknown last segment leaves
                        // the earlier prefix, which is empty at first.
                        switch (temp[temp.Length - 1])
                        {
                            //backend directory structure changed to 1920x1080, 1280x720, PAL, NTSC
                            case "1920x1080":
                                mPrefixLetter = "Y";
                                break;
                            case "1280x720":
                                mPrefixLetter = "X";
                                break;
                            case "NTSC":
                                mPrefixLetter = "n";
                                break;
                            case "PAL":
                                mPrefixLetter = "p";
                                break;
                            default:
                                //stay blank
                                break;
                        }
                        // Joins the segments again with backslashes. The .wfx paths below append
                        // "\\" and an item name to this string.
                        mWipeFileLocation = "";
                        for (int t = 0; t < temp.Length; t++)
                        {
                            mWipeFileLocation += temp[t];
                            if (t < temp.Length - 1)
                                mWipeFileLocation += @"\";
                        }

                        // Zero is left out, so leading zeros are skipped: in "p010", the search
                        // starts after the last 'p' and finds '1', giving "10" and the key
                        // "10.bmp".
                        char[] delimiterChars = { '1', '2', '3', '4', '5', '6', '7', '8', '9' };
                        imageComboBox1.Items.Clear();
                        mComboImageIndexes.Clear();
                        int j = 0;
                        for (int i = 0; i < list.Count; i++)
                        {
                            string s = list[i].ToString();
                            string digits = s.Substring(s.IndexOfAny(delimiterChars, s.LastIndexOf(mPrefixLetter) + 1));
                            string result = digits.Replace(" ", null);
                            string idx = result + ".bmp";
                            // Only items that have a thumbnail with that key get a combo entry. j
                            // numbers the added entries from 1 as their text, and
                            // mComboImageIndexes records each entry's image-list index in combo
                            // order.
                            int index = imageList1.Images.IndexOfKey(idx);
                            if (index >= 0)
                            {
                                j = j + 1;
                                imageComboBox1.Items.Add(new ImageComboBox.ImageComboBoxItem(index, j.ToString(), 0));
                                mComboImageIndexes.Add(index);
                            }
                        }

                        // If the current wipe file is missing on disk, the first listed item's
                        // .wfx file in this directory is used.
                        while (!System.IO.File.Exists(mCurrentWipeItem.WipeFile))
                        {
                            mCurrentWipeItem.WipeFile = mWipeFileLocation + "\\" + list[0].ToString() + ".wfx";
                        }
                        // Takes the thumbnail key from the file name in the same way as for the
                        // items above. For example, "...\p007.wfx" gives "7.bmp".
                        string mfilep = System.IO.Path.GetFileNameWithoutExtension(mCurrentWipeItem.WipeFile);
                        int mStart = mfilep.IndexOfAny(delimiterChars, mfilep.LastIndexOf(mPrefixLetter) + 1);
                        string mfile = (mStart >= 0 ? mfilep.Substring(mStart).Replace(" ", null) : mfilep) + ".bmp";
                        // Turns the image-list index into a combo position through
                        // mComboImageIndexes. A thumbnail that is not in the combo gives -1, and
                        // the first entry is selected. Setting SelectedIndex from code does not
                        // raise SelectionChangeCommitted, so WipeFileChangedEvent is not raised
                        // here.
                        int mIndex = mComboImageIndexes.IndexOf(imageComboBox1.ImageList.Images.IndexOfKey(mfile));
                        if (mIndex >= 0)
                        {
                            imageComboBox1.SelectedIndex = mIndex;
                        }
                        else
                        {
                            imageComboBox1.SelectedIndex = 0;
                        }
                    }
                }

            }
        }

        public string WipeFile
        {
            get
            {
                // Returns the empty string only when no wipe item exists.
                if (mCurrentWipeItem != null)
                {
                    return mCurrentWipeItem.WipeFile;

                }
                else
                {
                    return String.Empty;
                }
            }
            set
            {
                mCurrentWipeItem.WipeFile = value;
            }
        }

        public int Duration
        {
            get
            {
                // A cut reports 0 frames, whatever the time code editor holds. Otherwise the
                // editor's frame count is narrowed to int.
                if (this.CutEnabled)
                {
                    return 0;
                }
                else
                {
                    return (int)tceDuration.Frame;
                }
            }
        }

        public Renlerix.Utility.TimeCode.FrameRates FrameRate
        {
            set
            {
                // Write-only. It maps the shared frame-rate enum to the editor's own enum through
                // ChannelPlugInConsts.TimeCodeEnumConversion.
                tceDuration.FrameRate = Renlerix.Solsavel.Shared.ChannelPlugIn.ChannelPlugInConsts.TimeCodeEnumConversion(value);
            }
        }

        #endregion // Public Properties

        #region Protected Properties

        /// <summary>
        /// CutEnabled, FadeEnabled and WipeEnabled each compare the selected mode with one enum
        /// value. Exactly one of them is true while an item is selected.
        /// </summary>
        protected bool CutEnabled
        {
            get
            {
                return ((Renlerix.Solsavel.Shared.PublicStreams.TransitionModes)cbTransitionTypes.SelectedItem == Renlerix.Solsavel.Shared.PublicStreams.TransitionModes.Cut);
            }
        }

        protected bool FadeEnabled
        {
            get
            {
                return ((Renlerix.Solsavel.Shared.PublicStreams.TransitionModes)cbTransitionTypes.SelectedItem == Renlerix.Solsavel.Shared.PublicStreams.TransitionModes.Fade);
            }
        }

        protected bool WipeEnabled
        {
            get
            {
                return ((Renlerix.Solsavel.Shared.PublicStreams.TransitionModes)cbTransitionTypes.SelectedItem == Renlerix.Solsavel.Shared.PublicStreams.TransitionModes.Wipe);
            }
        }

        #endregion // Protected Properties

        #region Private Constants


        /// <summary>
        /// Items for the mode combo. Their order makes index 0, which the constructor selects, the
        /// Cut mode.
        /// </summary>
        private readonly object[] TransitionTypes = { Renlerix.Solsavel.Shared.PublicStreams.TransitionModes.Cut, Renlerix.Solsavel.Shared.PublicStreams.TransitionModes.Fade, Renlerix.Solsavel.Shared.PublicStreams.TransitionModes.Wipe };


        #endregion // Private Constants

        #region Private Members

        /// <summary>
        /// Starts empty, so the first non-null path given to WipeFileLocation always counts as a
        /// change.
        /// </summary>
        private string mWipeFileLocation = string.Empty;
        private string nameOfCurrentWipeFile;
        private int indexOfWipe;
        /// <summary>
        /// Wipe items returned by the factory, in the order used to number the combo entries. It
        /// stays null until a location has been scanned.
        /// </summary>
        private System.Collections.ArrayList list;
        /// <summary>
        /// One image-list index per combo entry, used to find a thumbnail's combo position.
        /// </summary>
        private System.Collections.ArrayList mComboImageIndexes = new System.Collections.ArrayList();
        private string mPrefixLetter = string.Empty;
        /// <summary>
        /// Created in the constructor, before WipeFile or SetValues can dereference it.
        /// </summary>
        private AltitudeWipeItem mCurrentWipeItem;

        private System.ComponentModel.IContainer components;
        private GroupBox gbWipeSettings;
        private ImageComboBox.ImageComboBox imageComboBox1;
        private ImageList imageList1;
        private Label lblSoftness;
        private NumericUpDown nudSoftness;
        private Label lblDuration;
        private ComboBox cbTransitionTypes;
        private TimeCodeEditor tceDuration;

        #endregion // Private Members


        #region Constructor(s)

        public AltitudeTransitionControl()
        {
            InitializeComponent();
            imageComboBox1.Items.Clear();
            mCurrentWipeItem = new AltitudeWipeItem();
            nameOfCurrentWipeFile = mCurrentWipeItem.WipeFile;

            cbTransitionTypes.Items.AddRange(TransitionTypes);
            // Selecting from code does not run cbTransitionTypes_SelectionChangeCommitted, so the
            // enable states are not changed here.
            cbTransitionTypes.SelectedIndex = 0;
        }

        #endregion // Constructor(s)

        #region Public Methods

        /// <summary>
        /// This method repeats the enable logic of cbTransitionTypes_SelectionChangeCommitted,
        /// because assigning SelectedItem from code does not raise that event. A negative duration
        /// or softness leaves the current value. A softness above 127 is out of the NumericUpDown
        /// range. Changing the softness raises ValueChanged and so SoftnessChangedEvent.
        /// </summary>
        public void SetValues(Renlerix.Solsavel.Shared.PublicStreams.TransitionModes mode, int duration, string wipeFile, int softness)
        {
            if ((Renlerix.Solsavel.Shared.PublicStreams.TransitionModes)cbTransitionTypes.SelectedItem != mode)
            {
                cbTransitionTypes.SelectedItem = mode;
                if (this.CutEnabled)
                {
                    gbWipeSettings.Enabled = false;
                    lblDuration.Enabled = false;
                    tceDuration.Enabled = false;
                }
                else
                {
                    lblDuration.Enabled = true;
                    tceDuration.Enabled = true;

                    if (this.FadeEnabled)
                    {
                        gbWipeSettings.Enabled = false;
                    }
                    else
                    {
                        gbWipeSettings.Enabled = true;
                    }
                }
            }

            if (tceDuration.Frame != duration && duration >= 0)
                tceDuration.Frame = duration;

            if (nudSoftness.Value != softness && softness >= 0)
                nudSoftness.Value = softness;

            if (!mCurrentWipeItem.WipeFile.Equals(wipeFile))
                mCurrentWipeItem.WipeFile = wipeFile;

            if (!nameOfCurrentWipeFile.Equals(wipeFile))
                nameOfCurrentWipeFile = wipeFile;
        }

        #endregion // Public Methods

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container, including imageList1, before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The image keys are assigned by position, so the k-th image in the resource stream gets
        /// the k-th key. These "N.bmp" keys are what WipeFileLocation matches against the numbers
        /// in wipe names.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AltitudeTransitionControl));
            this.gbWipeSettings = new GroupBox();
            this.imageComboBox1 = new ImageComboBox.ImageComboBox();
            this.imageList1 = new ImageList(this.components);
            this.nudSoftness = new NumericUpDown();
            this.lblSoftness = new Label();
            this.lblDuration = new Label();
            this.tceDuration = new TimeCodeEditor();
            this.cbTransitionTypes = new ComboBox();
            this.gbWipeSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudSoftness)).BeginInit();
            this.SuspendLayout();
            // 
            // gbWipeSettings
            // 
            this.gbWipeSettings.Controls.Add(this.imageComboBox1);
            this.gbWipeSettings.Controls.Add(this.nudSoftness);
            this.gbWipeSettings.Controls.Add(this.lblSoftness);
            this.gbWipeSettings.Location = new System.Drawing.Point(3, 48);
            this.gbWipeSettings.Name = "gbWipeSettings";
            this.gbWipeSettings.Size = new System.Drawing.Size(144, 64);
            this.gbWipeSettings.TabIndex = 3;
            this.gbWipeSettings.TabStop = false;
            this.gbWipeSettings.Text = "Wipe Settings";
            // 
            // imageComboBox1
            // 
            this.imageComboBox1.DrawMode = DrawMode.OwnerDrawFixed;
            this.imageComboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.imageComboBox1.ImageList = this.imageList1;
            this.imageComboBox1.Indent = 0;
            this.imageComboBox1.ItemHeight = 32;
            this.imageComboBox1.Location = new System.Drawing.Point(6, 17);
            this.imageComboBox1.Name = "imageComboBox1";
            this.imageComboBox1.Size = new System.Drawing.Size(83, 38);
            this.imageComboBox1.TabIndex = 4;
            this.imageComboBox1.SelectionChangeCommitted += new System.EventHandler(this.imageComboBox1_SelectionChangeCommitted);
            this.imageComboBox1.SelectedIndexChanged += new System.EventHandler(this.imageComboBox1_SelectedIndexChanged);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            string[] wipeImageKeys =
            {
                "2.bmp", "3.bmp", "4.bmp", "5.bmp", "6.bmp", "8.bmp", "9.bmp", "10.bmp", "11.bmp", "12.bmp",
                "13.bmp", "22.bmp", "23.bmp", "24.bmp", "25.bmp", "26.bmp", "27.bmp", "28.bmp", "29.bmp", "30.bmp",
                "31.bmp", "32.bmp", "33.bmp", "34.bmp", "35.bmp", "36.bmp", "37.bmp", "38.bmp", "39.bmp", "40.bmp",
                "41.bmp", "42.bmp", "43.bmp", "44.bmp", "45.bmp", "46.bmp", "47.bmp", "48.bmp", "49.bmp", "50.bmp",
                "51.bmp", "52.bmp", "53.bmp", "54.bmp", "57.bmp", "60.bmp", "61.bmp", "63.bmp", "64.bmp", "65.bmp",
                "66.bmp", "67.bmp", "68.bmp", "69.bmp", "70.bmp", "71.bmp", "72.bmp", "73.bmp", "74.bmp", "75.bmp",
                "76.bmp", "78.bmp", "81.bmp", "82.bmp", "84.bmp", "85.bmp", "86.bmp", "87.bmp", "88.bmp", "89.bmp",
                "90.bmp", "91.bmp", "92.bmp", "93.bmp", "98.bmp", "100.bmp", "101.bmp", "102.bmp", "103.bmp", "105.bmp",
                "106.bmp", "108.bmp", "110.bmp", "112.bmp", "113.bmp", "114.bmp", "115.bmp", "116.bmp", "117.bmp", "140.bmp",
                "141.bmp", "142.bmp", "143.bmp", "144.bmp", "145.bmp", "146.bmp", "147.bmp", "148.bmp", "149.bmp", "150.bmp",
                "151.bmp", "152.bmp", "153.bmp", "154.bmp", "155.bmp", "156.bmp", "157.bmp", "158.bmp", "159.bmp", "160.bmp",
                "161.bmp", "162.bmp", "163.bmp", "164.bmp", "165.bmp", "166.bmp", "167.bmp", "168.bmp", "169.bmp", "170.bmp",
                "171.bmp", "172.bmp", "173.bmp", "174.bmp", "175.bmp", "176.bmp", "177.bmp", "178.bmp", "179.bmp", "180.bmp",
                "181.bmp", "182.bmp", "183.bmp", "184.bmp", "185.bmp", "186.bmp", "187.bmp", "188.bmp", "189.bmp", "190.bmp",
                "191.bmp", "192.bmp", "193.bmp", "194.bmp", "195.bmp", "196.bmp", "197.bmp", "198.bmp", "199.bmp", "200.bmp",
                "201.bmp", "202.bmp", "203.bmp", "204.bmp", "205.bmp", "206.bmp", "207.bmp", "208.bmp", "209.bmp", "210.bmp",
                "211.bmp", "212.bmp", "213.bmp", "214.bmp", "215.bmp", "216.bmp", "217.bmp", "218.bmp", "219.bmp", "220.bmp",
                "221.bmp", "222.bmp", "223.bmp", "224.bmp", "225.bmp", "226.bmp", "227.bmp", "228.bmp", "229.bmp", "230.bmp",
                "231.bmp", "232.bmp", "233.bmp", "234.bmp", "235.bmp", "236.bmp", "237.bmp", "238.bmp", "239.bmp"
            };
            for (int k = 0; k < wipeImageKeys.Length; k++)
            {
                this.imageList1.Images.SetKeyName(k, wipeImageKeys[k]);
            }
            // 
            // nudSoftness
            // 
            this.nudSoftness.Location = new System.Drawing.Point(95, 35);
            this.nudSoftness.Maximum = 127;
            this.nudSoftness.Name = "nudSoftness";
            this.nudSoftness.Size = new System.Drawing.Size(43, 20);
            this.nudSoftness.TabIndex = 3;
            this.nudSoftness.TextAlign = HorizontalAlignment.Right;
            this.nudSoftness.ValueChanged += new System.EventHandler(this.nudSoftness_ValueChanged);
            this.nudSoftness.LostFocus += new System.EventHandler(this.nudSoftness_LostFocus);
            // 
            // lblSoftness
            // 
            this.lblSoftness.Location = new System.Drawing.Point(92, 17);
            this.lblSoftness.Name = "lblSoftness";
            this.lblSoftness.Size = new System.Drawing.Size(49, 16);
            this.lblSoftness.TabIndex = 2;
            this.lblSoftness.Text = "Softness";
            this.lblSoftness.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDuration
            // 
            this.lblDuration.Location = new System.Drawing.Point(0, 0);
            this.lblDuration.Name = "lblDuration";
            this.lblDuration.Size = new System.Drawing.Size(48, 23);
            this.lblDuration.TabIndex = 4;
            this.lblDuration.Text = "Duration";
            this.lblDuration.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tceDuration
            // 
            this.tceDuration.Address = "00:00:00.00";
            this.tceDuration.Frame = 0L;
            this.tceDuration.FrameRate = TimeCodeEditor.TCFrameRate.FPS_30;
            this.tceDuration.Location = new System.Drawing.Point(48, 0);
            this.tceDuration.Name = "tceDuration";
            this.tceDuration.Size = new System.Drawing.Size(100, 20);
            this.tceDuration.TabIndex = 5;
            this.tceDuration.NewTimeCode += new System.EventHandler(this.tceDuration_NewTimeCode);
            // 
            // cbTransitionTypes
            // 
            this.cbTransitionTypes.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbTransitionTypes.Location = new System.Drawing.Point(0, 24);
            this.cbTransitionTypes.Name = "cbTransitionTypes";
            this.cbTransitionTypes.Size = new System.Drawing.Size(148, 21);
            this.cbTransitionTypes.TabIndex = 6;
            this.cbTransitionTypes.SelectionChangeCommitted += new System.EventHandler(this.cbTransitionTypes_SelectionChangeCommitted);
            // 
            // AltitudeTransitionControl
            // 
            this.Controls.Add(this.gbWipeSettings);
            this.Controls.Add(this.cbTransitionTypes);
            this.Controls.Add(this.tceDuration);
            this.Controls.Add(this.lblDuration);
            this.Name = "AltitudeTransitionControl";
            this.Size = new System.Drawing.Size(152, 112);
            this.gbWipeSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudSoftness)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion // Component Designer generated code

        #region - UI and Delegate Event Handlers -

        /// <summary>
        /// Softness is reported both on every value change and again when the field loses focus, so
        /// listeners can be notified twice for one edit.
        /// </summary>
        private void nudSoftness_ValueChanged(object sender, System.EventArgs e)
        {
            if (SoftnessChangedEvent != null)
            {
                this.SoftnessChangedEvent();
            }
        }

        private void nudSoftness_LostFocus(object sender, System.EventArgs e)
        {
            if (SoftnessChangedEvent != null)
            {
                this.SoftnessChangedEvent();
            }
        }

        /// <summary>
        /// Cut disables the duration and the wipe settings. Fade enables the duration only. Wipe
        /// enables all of them. The states are set before the event so that listeners see the final
        /// layout.
        /// </summary>
        private void cbTransitionTypes_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            if (this.CutEnabled)
            {
                gbWipeSettings.Enabled = false;
                lblDuration.Enabled = false;
                tceDuration.Enabled = false;
            }
            else
            {
                lblDuration.Enabled = true;
                tceDuration.Enabled = true;

                if (this.FadeEnabled)
                {
                    gbWipeSettings.Enabled = false;
                }
                else
                {
                    gbWipeSettings.Enabled = true;
                }
            }

            if (this.TransitionTypeChangedEvent != null)
            {
                this.TransitionTypeChangedEvent();
            }

        }

        private void imageComboBox1_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            // Converting the index to text and parsing it back gives the same integer.
            string sCurrentIndex = (imageComboBox1.SelectedIndex.ToString());
            int iCurrentIndex = Int32.Parse(sCurrentIndex);

            string label = list[iCurrentIndex].ToString();
            string file = label + ".wfx";
            // For example, the location "C:\Wipes\PAL" and the item "p007" give
            // "C:\Wipes\PAL\p007.wfx". The name is stored both in nameOfCurrentWipeFile and in the
            // current wipe item.
            nameOfCurrentWipeFile = mWipeFileLocation + "\\" + file;
            mCurrentWipeItem.WipeFile = nameOfCurrentWipeFile;

            if (this.WipeFileChangedEvent != null)
            {
                this.WipeFileChangedEvent();
            }
        }

        /// <summary>
        /// Forwards the editor's NewTimeCode notification. The new length is read back through
        /// Duration.
        /// </summary>
        private void tceDuration_NewTimeCode(object sender, System.EventArgs e)
        {
            if (this.DurationChangedEvent != null)
            {
                this.DurationChangedEvent();
            }
        }

        private void imageComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        #endregion // UI and Delegate Event Handlers

    }
}
