/*
 * A video version of ElementRecordControl. It uses one input per track, settings under a "Video"
 * subkey, and VideoElement list items named after their input label. The one-argument constructor
 * supplies a VideoOptions editor, while the parameterless one keeps the base's AudioOptions. Each
 * constructor fills the list itself, after the base constructor and this class's
 * InitializeComponent have set up the controls.
 */
namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	using System.ComponentModel;
	using System.Windows.Forms;
	using Star.SettingsXpress;
	using Renlerix.Solsavel.Shared.RepositoryCommon;


	public class VideoRecordControl : ElementRecordControl
	{
		protected const string VideoXML = "Video";
		// just reimplementing basic audio element control with 1 track-per-input
		#region Windows Form Fields
		private System.ComponentModel.IContainer components = null;
		#endregion
		#region Constructors

		public VideoRecordControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Set before AddInputToList, so the spacing is already one input per track when the
			// list is built.
			mInputsPerTrack = 1;
			AddInputToList();
		}

		public VideoRecordControl(int maxElements) : base(maxElements, new VideoOptions())
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			mInputsPerTrack = 1;
			AddInputToList();
		}

		public VideoRecordControl(int maxElements, BasicItemOptions control) : base(maxElements, control)
		{
			InitializeComponent();
			mInputsPerTrack = 1;
			AddInputToList();
		}

		#endregion

		public override void SaveConfig(SettingsKey key, string theConfigurationFilePath)
		{
			int numInputs = lstElements.Items.Count;
			if(numInputs>0)
			{
				SettingsKey subKey = key.CreateSubKey(VideoXML);
				SaveInfo(subKey, numInputs);
			}
		}

        public override void LoadConfig(SettingsKey key, string theConfigurationFilePath)
		{
			if (lstElements.Items.Count>0)
			{
				SettingsKey subKey = key.CreateSubKey(VideoXML);

                LoadInfo(subKey);
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

#pragma warning disable 169 
		/// <summary>
		/// Runs after the base constructor has created the controls. It renames them, hides the
		/// general options group, and loads the editor's Item from resources.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VideoRecordControl));
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Text = "Video Element";
            this.grpGeneral.Name = "grpGeneral";
            this.grpGeneral.Visible = false;
            this.lstElements.Name = "lstElements";
            this.mOptionsControl.Item = ((Element)(resources.GetObject("mOptionsControl.Item")));
            this.mOptionsControl.Name = "mOptionsControl";
            this.grpInputs.Name = "grpInputs";
            this.Name = "VideoRecordControl";
        }
		#endregion


		protected override void AddInputToList()
		{
			// Sets the default name, but the names below come only from the bundle label.
			mDefaultName = "Input ";
			
			VideoElement test;
			RecordBundle bundle;
			for(int x=0;x<mMaxElements;x++)
			{
				test = new VideoElement();
				bundle = new RecordBundle(test,GetTrack(x));
				// The name is just the bundle label; track 0 gives "Input 1".
				test.Name = bundle.ToString();
				lstElements.Items.Add(bundle);
			}
		}


	}
}
