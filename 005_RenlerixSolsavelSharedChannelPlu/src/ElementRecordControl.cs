/*
 * A Windows Forms control that lists record inputs as checkable RecordBundle items, with an
 * options editor for the selected one. Edits stay in the editor until the selection moves or data
 * is read. mCurrentIndex marks the item being edited, and HandleSelectionChange, ElementBundles
 * and ElementData either copy the editor's Item back or read it in that item's place. SaveConfig
 * and LoadConfig keep each item's name and description under an "Element" subkey. The base
 * constructors never fill the list; subclasses call AddInputToList, and ResetInputList clears and
 * refills it on the UI thread.
 */
using Star.SettingsXpress;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	public class ElementRecordControl : System.Windows.Forms.UserControl
	{
		#region Constants
        protected const string ElementXML = "Element";
		protected const string InputsXML = "Inputs";
		protected const string NameXML ="Name";
		protected const string DescriptionXML="Description";
        #endregion

		#region Fields
		protected System.Windows.Forms.GroupBox grpOptions;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Number of bundles AddInputToList creates.
		/// </summary>
		protected int mMaxElements;
		protected System.Windows.Forms.GroupBox grpGeneral;
		protected System.Windows.Forms.CheckedListBox lstElements;
		protected BasicItemOptions mOptionsControl;
		protected System.Windows.Forms.GroupBox grpInputs;
		
		/// <summary>
		/// Read by GetInput to space input numbers; subclasses may change it.
		/// </summary>
		protected int mInputsPerTrack=2;
		protected string mDefaultName="Track";
        /// <summary>
        /// -1 means nothing is being edited. Otherwise it is the list index whose current values
        /// sit in mOptionsControl and may not yet be in the bundle.
        /// </summary>
        protected int mCurrentIndex=-1;
        #endregion

		#region Properties
		/// <summary>
		/// Builds one ElementData per list item, labelled like "Input 1: name -- description", with
		/// that item's checked state.
		/// </summary>
		public virtual ArrayList ElementData
		{
			get
			{
				ArrayList properties = new ArrayList();

				int index = 0;
				Element element;
				foreach(RecordBundle bundle in lstElements.Items)
				{
					element = bundle.Element;
					// For the item being edited, the editor's Item is read in place of the
					// bundle's element, but it is not written back.
					if(index == mCurrentIndex)
					{
						element = mOptionsControl.Item;
					}
					
					properties.Add(new ElementData( string.Format("{0}: {1} -- {2}",
						bundle.ToString(),
						element.Name,
						element.Description),
						lstElements.GetItemChecked(index)));

					index++;
				}
				return properties;
			}
		}

		public bool[] IndexValues
		{
			get
			{
				return GetIndexValues(lstElements);
			}
			set
			{
				// Null or empty leaves every check unchanged. Any other array must match the item
				// count one to one.
				if (value == null || value.Length==0)
				{
					return; // noop
				}
				if (value.Length != lstElements.Items.Count)
				{
					throw new ArgumentException("Index Values must be same length as elements");
				}
				for (int x = 0; x < value.Length; x++)
				{
					lstElements.SetItemChecked(x, value[x]);
				}
			}
		}

		#region ElementBundles
		/// <summary>
		/// Return an arraylist of all items that are checked
		/// </summary>
		public virtual ArrayList ElementBundles
		{
			// Returns the checked bundles in list order. If any step throws, the result is null
			// instead of an exception.
			get
			{
				try
				{
					ArrayList result = new ArrayList();

					foreach(int i in lstElements.CheckedIndices)
					{
						// Copies the editor into the edited bundle first, so the returned bundle
						// holds the latest edits.
						if(i ==	mCurrentIndex)
						{
							UpdateListItem(i);
						}
						RecordBundle bundle = (RecordBundle) lstElements.Items[i];
						result.Add(bundle);
					}

					return result;
				}
				catch(Exception)
				{
					return (null);
				}
			}
		}
		#endregion

		public virtual string DefaultName
		{
			get{return mDefaultName;}
			set{mDefaultName = value;}
		}
		#endregion
		#region Constructors

		/// <summary>
		/// Defaults to one element and an AudioOptions editor; the editor must exist before
		/// SetUpControls adds it.
		/// </summary>
		public ElementRecordControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			mMaxElements = 1;
			mOptionsControl = new AudioOptions();
			
			SetUpControls();
		}

		public ElementRecordControl(int maxElements)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			mMaxElements = maxElements;

			
			mOptionsControl = new AudioOptions();
			SetUpControls();
		}

		public  ElementRecordControl(int maxElements, BasicItemOptions control)
		{
			InitializeComponent();

			mMaxElements = maxElements;
			mOptionsControl = control;
			SetUpControls();
		}

#endregion


		/// <summary>
		/// Nothing is written when the list is empty.
		/// </summary>
		public virtual void SaveConfig(SettingsKey key, string theConfigurationFilePath)
		{
			int numInputs = lstElements.Items.Count;
			if(numInputs>0)
			{
				SettingsKey subKey = key.CreateSubKey(ElementXML);
				SaveInfo(subKey, numInputs);
			}
		}

		public virtual void LoadConfig(SettingsKey key, string theConfigurationFilePath)
		{
			if (lstElements.Items.Count>0)
			{
                // CreateSubKey is also used when reading, to reach the same "Element" subkey that
                // SaveConfig wrote.
                SettingsKey subKey = key.CreateSubKey(ElementXML);

                LoadInfo(subKey);
            }
        }

        protected virtual void SaveInfo(SettingsKey key, int numInputs)
        {
            // Stores the count first, so LoadInfo knows how many "InputN" subkeys to read.
            key.StoreSetting(InputsXML, numInputs);


            for(int i=0; i<numInputs; i++)
            {
                // Subkey names are zero-based: the first item goes under "Input0".
                string sub = "Input"+i.ToString();
                SettingsKey subKey = key.CreateSubKey(sub);

                if(lstElements.Items[i] is RecordBundle)
                {
                    RecordBundle rb = (RecordBundle)lstElements.Items[i];

                    
                    subKey.StoreSetting(NameXML, rb.Element.Name);
                    subKey.StoreSetting(DescriptionXML, rb.Element.Description);
                }
            }
            SettingsFile.Update();
            
        }

        protected virtual void LoadInfo(SettingsKey key)
        {
            // The stored count is limited to the current list size; extra stored inputs are
            // ignored.
            int numInputs = Math.Min(key.GetSetting(InputsXML,0), lstElements.Items.Count);
                
            for(int i=0;i<numInputs;i++)
            {
                string sub = "Input"+i.ToString();
                SettingsKey subKey = key.CreateSubKey(sub);

                if(lstElements.Items[i] is RecordBundle)
                {
                    ((RecordBundle)lstElements.Items[i]).Element.Name = subKey.GetSetting(NameXML, "");
                    ((RecordBundle)lstElements.Items[i]).Element.Description = subKey.GetSetting(DescriptionXML, "");

                    // Loads each restored element into the editor in turn, so afterwards the
                    // editor holds the last one loaded.
                    UpdateOptionControl(i);
                }
            }
        }

        #region Control Handling
        #region Initialization
        /// <summary>
        /// Docks the editor into grpOptions and disables the group until an item is selected.
        /// </summary>
        protected virtual void SetUpControls()
		{
			grpOptions.Controls.Add(mOptionsControl);
			mOptionsControl.Dock = DockStyle.Fill;
			grpOptions.Enabled = false;
		}
		#endregion

		/// <summary>
		/// Example: with two inputs per track, index 0 gives 1 and index 1 gives 3.
		/// </summary>
		protected virtual int GetInput(int index)
		{
			return index * mInputsPerTrack + 1;
		}

		/// <summary>
		/// The track equals the list index; RecordBundle.ToString adds one when showing it.
		/// </summary>
		protected virtual int GetTrack(int index)
		{
			return index;
		}
		#endregion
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

		private void InitializeComponent()
		{
			this.grpOptions = new System.Windows.Forms.GroupBox();
			this.grpGeneral = new System.Windows.Forms.GroupBox();
			this.lstElements = new System.Windows.Forms.CheckedListBox();
			this.grpInputs = new System.Windows.Forms.GroupBox();
			this.grpInputs.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpOptions
			// 
			this.grpOptions.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpOptions.Location = new System.Drawing.Point(216, 24);
			this.grpOptions.Name = "grpOptions";
			this.grpOptions.Size = new System.Drawing.Size(280, 200);
			this.grpOptions.TabIndex = 2;
			this.grpOptions.TabStop = false;
			this.grpOptions.Text = "Element";
			// 
			// grpGeneral
			// 
			this.grpGeneral.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpGeneral.Location = new System.Drawing.Point(8, 232);
			this.grpGeneral.Name = "grpGeneral";
			this.grpGeneral.Size = new System.Drawing.Size(488, 100);
			this.grpGeneral.TabIndex = 3;
			this.grpGeneral.TabStop = false;
			this.grpGeneral.Text = "Record Options";
			// 
			// lstElements
			// 
			this.lstElements.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstElements.Location = new System.Drawing.Point(3, 16);
			this.lstElements.Name = "lstElements";
			this.lstElements.Size = new System.Drawing.Size(194, 169);
			this.lstElements.TabIndex = 1;
			this.lstElements.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			this.grpInputs.Controls.Add(this.lstElements);
			this.grpInputs.Location = new System.Drawing.Point(8, 24);
			this.grpInputs.Name = "grpInputs";
			this.grpInputs.Size = new System.Drawing.Size(200, 200);
			this.grpInputs.TabIndex = 1;
			this.grpInputs.TabStop = false;
			this.grpInputs.Text = "Available Inputs";
			// 
			// ElementRecordControl
			// 
			this.Controls.Add(this.grpInputs);
			this.Controls.Add(this.grpGeneral);
			this.Controls.Add(this.grpOptions);
			this.Name = "ElementRecordControl";
			this.Size = new System.Drawing.Size(512, 344);
			grpInputs.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Event Handling Methods

		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			HandleSelectionChange(lstElements.SelectedIndex);
		}
		#endregion

        /// <summary>
        /// The order matters. The old item gets the editor's values back before the editor loads
        /// the new item; otherwise edits would be lost. An index of -1 or one out of range disables
        /// the editor. Any exception shows a message box and resets to no selection.
        /// </summary>
        protected virtual void HandleSelectionChange(int newIndex)
		{
			try
			{
				// Selecting the same item again does nothing, so the editor is not reloaded over
				// unsaved edits.
				if(mCurrentIndex == newIndex)
				{
					return;
				}

				if(mCurrentIndex>-1)
				{
					// Update the current index
					UpdateListItem(mCurrentIndex);
				}

				// Now update to the new one

				if(newIndex > -1 && lstElements.Items.Count>newIndex)
				{
					grpOptions.Enabled = true;
					UpdateOptionControl(newIndex);

					mCurrentIndex = newIndex;
				}
				else
				{
					grpOptions.Enabled = false;
					mCurrentIndex = -1;
				}
				
			}
			catch(Exception exc)
			{
				MessageBox.Show(this, exc.ToString());
                grpOptions.Enabled = false;
				mCurrentIndex = -1;

			}
		}

		protected virtual void UpdateListItem(int index)
		{
			((RecordBundle)lstElements.Items[index]).Element = mOptionsControl.Item;
		}

		protected virtual void UpdateOptionControl(int index)
		{
			mOptionsControl.Item = (Element) ((RecordBundle)lstElements.Items[index]).Element;
		}

		#region Instance Methods

		/// <summary>
		/// Appends mMaxElements bundles with tracks 0 to n-1, named from mDefaultName; with "Track"
		/// the first becomes "Track Input 1". It does not clear the list first.
		/// </summary>
		protected virtual void AddInputToList()
		{
			Element test;
			RecordBundle bundle;
			for(int x=0;x<mMaxElements;x++)
			{
				test = new Element();
				bundle = new RecordBundle(test, GetTrack(x));
				test.Name = string.Format("{0} {1}", mDefaultName, bundle.ToString());
				lstElements.Items.Add(bundle);
			}
		}
		
		public void ResetInputList()
		{
			// Calls made off the UI thread go through Invoke, which runs ResetCallback on the
			// list's thread and waits for it to finish.
			if (lstElements.InvokeRequired)
			{
				lstElements.Invoke(new EmptyDelegate(ResetCallback));
				return;
			}
			else
                ResetCallback();
        }

        protected void ResetCallback()
        {
			lstElements.Items.Clear();
            AddInputToList();
        }

        /// <summary>
        /// Updates the name and description of all of the elements based on the provided
        /// name and description parameters
        /// </summary>
        /// <param name="name">Base name to use; each element's index is appended to it</param>
        /// <param name="description">Description to use</param>


        public virtual void UpdateElementsNameAndDescription(string name, string description)
        {
            // Numbering starts at 1: name "Mic" gives "Mic 1", "Mic 2", and so on.
            string format = "{0} {1}";

            string newDesc = description;

            int index=1;
            
            foreach(RecordBundle rb in lstElements.Items)
            {
                Element e = rb.Element;
                e.Name = string.Format(format, name, index);
                e.Description = newDesc;
                index++;
            }

            // The edited item's name and description are also set in the editor, numbered
            // mCurrentIndex + 1 to match. Otherwise the next UpdateListItem would copy the
            // editor's older values over them.
            if(mCurrentIndex !=-1)
            {
                mOptionsControl.ItemName = string.Format(format, name, mCurrentIndex + 1);
                mOptionsControl.Description = newDesc;
                    
            }
        }

		/// <summary>
		/// Returns a new array with one checked flag per item, in list order; an empty list gives
		/// an empty array.
		/// </summary>
		public static bool[] GetIndexValues(CheckedListBox list)
		{
			bool[] values = new bool[list.Items.Count];
			for (int x = 0; x < list.Items.Count; x++)
			{
				values[x] = list.GetItemChecked(x);
			}
			return values;
		}

		/// <summary>
		/// Sets all checked list items to either checked (true) or unchecked (false)
		/// </summary>
		/// <param name="check"></param>
		public void CheckAllElements(bool check)
		{
			for(int x=0;x<lstElements.Items.Count;x++)
			{
				lstElements.SetItemChecked(x,check);
			}
		}

		public void CheckElement(int index, bool check)
		{
			// The index must be within the list, or the CheckedListBox throws.
			lstElements.SetItemChecked(index, check);
		}
		#endregion
	}
}
