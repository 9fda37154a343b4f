/*
 * Keeps a list of per-input record bundles in step with one shared options control. UpdateListItem
 * copies the control's values into the bundle at an index, and UpdateOptionControl copies a bundle
 * back into the control. The CompressVideo and DataRate setters push one value to every bundle.
 * SaveInfo and LoadInfo write and read each bundle under an "Input" plus index subkey of a
 * settings key. The bundles are created by AddInputToList, and the other members index lstElements
 * by position.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Solsavel.Shared.ChannelPlugIn;

using Star.SettingsXpress;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	public class AltitudeVideoRecordOptions : VideoRecordControl
	{
		#region Settings XML Tags

		protected const string FileTypeXML = "FileType";
		protected const string DataRateXML = "DataRate";
		protected const string BitDepthXML = "BitDepth";
		protected const string ThumbnailFrameXML = "ThumbnailFrame";
		protected const string CompressVideoXML = "CompressVideo";

		#endregion

		#region Public Properties

		public override ArrayList ElementBundles
		{
			get
			{
				return base.ElementBundles;
			}
		}

		public bool CompressVideo
		{
			get { return ((AltitudeVideoOptions)mOptionsControl).CompressVideo;}
			set 
			{
				((AltitudeVideoOptions)mOptionsControl).CompressVideo = value;
				// The loop runs to mMaxElements rather than Items.Count, so the list must already
				// hold at least mMaxElements bundles or the indexer throws.
				for (int i=0; i<mMaxElements; i++)
				{
					((AltitudeRecordBundle)lstElements.Items[i]).CompressVideo = ((AltitudeVideoOptions)mOptionsControl).CompressVideo;
				}
			}
		}

		public int DataRate
		{
			get { return ((AltitudeVideoOptions)mOptionsControl).DataRate;}
			set
			{
				((AltitudeVideoOptions)mOptionsControl).DataRate = value;
				for (int i=0; i<mMaxElements; i++)
				{		
					((AltitudeRecordBundle)lstElements.Items[i]).DataRate = ((AltitudeVideoOptions)mOptionsControl).DataRate;
				}
			}
		}
		#endregion

		#region Constructors

		/// <summary>
		/// The default is a single input with a fresh AltitudeVideoOptions control.
		/// </summary>
		public AltitudeVideoRecordOptions()
			:base(1, new AltitudeVideoOptions())
		{
		}
		public AltitudeVideoRecordOptions(int maxVideoInputs, AltitudeVideoOptions videoOptions)
			:base(maxVideoInputs, videoOptions)
		{
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Public method for triggering the UpdateListItem() function to update the label.
		/// </summary>
		public void TriggerUpdateListItem()
		{
			// Only index 0 is written, so with several inputs only the first bundle takes the
			// control's current values.
			this.UpdateListItem(0);
		}

		public override void UpdateElementsNameAndDescription(string name, string description)
		{
			string nameformat = "{0} {1}";
			string descriptionFormat = description;

			// Numbering starts at 1: for name "Cam" the bundles become "Cam 1", "Cam 2" and so on,
			// and every bundle gets the same description.
			int count = 1;
			foreach (RecordBundle rb in this.lstElements.Items)
			{
				rb.Element.Name = string.Format(nameformat, name, count);
				rb.Element.Description = descriptionFormat;

				// Each pass overwrites the control's name, so after the loop it shows the last
				// bundle's name.
				this.mOptionsControl.ItemName = rb.Element.Name;
				this.mOptionsControl.Description = descriptionFormat;

				++count;
			}
		}

		#endregion

		#region Protected Methods

		protected override void SaveInfo(SettingsKey key, int numInputs)
		{
			// The count is stored first, because LoadInfo reads it to know how many subkeys to
			// visit.
			key.StoreSetting("Inputs", numInputs);
			string inputKey;
			for (int x=0; x < numInputs; x++)
			{
				inputKey	= "Input" + x;
				SettingsKey subKey = key.CreateSubKey(inputKey);

				// A slot that is not an AltitudeRecordBundle still gets its subkey created, but
				// nothing is stored in it.
				if (this.lstElements.Items[x] is AltitudeRecordBundle)
				{
					AltitudeRecordBundle rb = this.lstElements.Items[x] as AltitudeRecordBundle;

					subKey.StoreSetting("Name", rb.Element.Name);
					subKey.StoreSetting("Description", rb.Element.Description);
					
					subKey.StoreSetting(FileTypeXML, rb.FileType);
					subKey.StoreSetting(DataRateXML, rb.DataRate);
					subKey.StoreSetting(BitDepthXML, rb.BitDepth);
					subKey.StoreSetting(ThumbnailFrameXML, rb.ThumbnailFrame);
					// The flag is stored as 1 or 0, and LoadInfo treats any nonzero value as true.
					subKey.StoreSetting(CompressVideoXML, rb.CompressVideo ? 1 : 0);
				}				
			}
			SettingsFile.Update();
		}

		protected override void LoadInfo(SettingsKey key)
		{
			// With no stored "Inputs" value the count is 0 and nothing is loaded. The stored count
			// is limited to the current list size; extra stored inputs are ignored.
			int numInputs = Math.Min(key.GetSetting("Inputs", 0), lstElements.Items.Count);

			for (int x=0; x < numInputs; x++)
			{
				string inputKey	= "Input" + x;
				SettingsKey subKey = key.CreateSubKey(inputKey);

				if (this.lstElements.Items[x] is AltitudeRecordBundle)
				{
					Element ie = ((RecordBundle)this.lstElements.Items[x]).Element;
					// A missing name or description becomes an empty string. The other fields fall
					// back to the bundle's current value, so missing keys leave them unchanged.
					ie.Name			= subKey.GetSetting("Name", "");
					ie.Description	= subKey.GetSetting("Description", "");
					
					((AltitudeRecordBundle)this.lstElements.Items[x]).FileType		 = subKey.GetSetting(FileTypeXML, ((AltitudeRecordBundle)this.lstElements.Items[x]).FileType);
					((AltitudeRecordBundle)this.lstElements.Items[x]).DataRate		 = subKey.GetSetting(DataRateXML, ((AltitudeRecordBundle)this.lstElements.Items[x]).DataRate);
					((AltitudeRecordBundle)this.lstElements.Items[x]).BitDepth		 = subKey.GetSetting(BitDepthXML, ((AltitudeRecordBundle)this.lstElements.Items[x]).BitDepth);
					((AltitudeRecordBundle)this.lstElements.Items[x]).ThumbnailFrame = subKey.GetSetting(ThumbnailFrameXML, ((AltitudeRecordBundle)this.lstElements.Items[x]).ThumbnailFrame);
					((AltitudeRecordBundle)this.lstElements.Items[x]).CompressVideo	 = subKey.GetSetting(CompressVideoXML, ((AltitudeRecordBundle)this.lstElements.Items[x]).CompressVideo ? 1 : 0) != 0;
					
					// The loaded values are pushed into the control, and the control's Item then
					// becomes the bundle's element.
					UpdateOptionControl(x);
					((AltitudeRecordBundle)this.lstElements.Items[x]).Element = this.mOptionsControl.Item;
				}				
			}
		}

		protected override void AddInputToList()
		{
			// This is the default name prefix.
			this.mDefaultName = "Input ";

			for (int i=0; i<base.mMaxElements; i++)
			{
				VideoElement videoInput = (VideoElement)((AltitudeVideoOptions)this.mOptionsControl).Item;

				AltitudeRecordBundle rb = new AltitudeRecordBundle(videoInput, 0);
				// The element's name comes from the new bundle's ToString.
				videoInput.Name = rb.ToString();

				// New bundles start with the control's current compression flag and data rate.
				rb.CompressVideo = this.CompressVideo;
				rb.DataRate = this.DataRate;

				this.lstElements.Items.Add(rb);
				// Each new bundle is loaded straight back into the control, which therefore ends
				// up showing the last bundle added.
				UpdateOptionControl(i);
			}
		}

		protected override void UpdateListItem(int index)
		{
			// The base update runs first, and then the Altitude-specific fields are copied from
			// the control.
			base.UpdateListItem(index);

			int fileType = ((AltitudeVideoOptions)mOptionsControl).FileType;				

			// Store changes
			((AltitudeRecordBundle)this.lstElements.Items[index]).FileType		=	fileType;
			((AltitudeRecordBundle)this.lstElements.Items[index]).BitDepth		=	((AltitudeVideoOptions)mOptionsControl).BitDepth;
			((AltitudeRecordBundle)this.lstElements.Items[index]).CompressVideo	=	((AltitudeVideoOptions)mOptionsControl).CompressVideo;
			((AltitudeRecordBundle)this.lstElements.Items[index]).DataRate		=	((AltitudeVideoOptions)mOptionsControl).DataRate;
			((AltitudeRecordBundle)this.lstElements.Items[index]).ThumbnailFrame	=	((AltitudeVideoOptions)mOptionsControl).ThumbnailFrame;

			// Only file types 0 and 2 pass; a 1 throws here. The bundle has already been updated
			// by then, so the rejected type stays stored when the exception propagates.
			switch(fileType)
			{
				case 0:
				case 2:
					break;
				default:
					throw new Exception("Media File Type Error");
			}
		}

		protected override void UpdateOptionControl(int index)
		{
			// This is the reverse of UpdateListItem: the base part first, then the Altitude fields
			// from the bundle at the index into the control.
			base.UpdateOptionControl (index);

			((AltitudeVideoOptions)mOptionsControl).FileType		= ((AltitudeRecordBundle)this.lstElements.Items[index]).FileType;
			((AltitudeVideoOptions)mOptionsControl).BitDepth		= ((AltitudeRecordBundle)this.lstElements.Items[index]).BitDepth;
			((AltitudeVideoOptions)mOptionsControl).CompressVideo	= ((AltitudeRecordBundle)this.lstElements.Items[index]).CompressVideo;
			((AltitudeVideoOptions)mOptionsControl).DataRate		= ((AltitudeRecordBundle)this.lstElements.Items[index]).DataRate;
			((AltitudeVideoOptions)mOptionsControl).ThumbnailFrame	= ((AltitudeRecordBundle)this.lstElements.Items[index]).ThumbnailFrame;			
		}
		#endregion
	}
}
