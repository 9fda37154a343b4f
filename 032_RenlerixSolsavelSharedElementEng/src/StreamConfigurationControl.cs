/*
 * A Windows Forms user control that shows streams in a checkbox list view beside a details panel,
 * so the user can pick one stream to edit and mark one stream as the default. Setting Streams
 * rebuilds the list and the parallel mStreams array, adding each stream's small icon to the image
 * list. When the selection changes, the name and icon of the stream shown before are written back
 * to its row, and then the new stream goes to the details panel. The ItemCheck handler and
 * ClearChecked together keep at most one item checked, and they stop the user from unchecking the
 * checked item.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Renlerix.Utility;

namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{
	/// <summary>
	/// Summary description for StreamConfigurationControl.
	/// </summary>
	public class StreamConfigurationControl : System.Windows.Forms.UserControl
	{
		#region Fields

		private System.Windows.Forms.GroupBox grpStreamConfig;
		private System.Windows.Forms.GroupBox grpProperties;
		private System.Windows.Forms.GroupBox grpStreams;
		private StreamDetails streamDetails1;
		// Required designer variable.
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList streamIcons;
		private System.Windows.Forms.ListView lstStreams;

		/// <summary>
		/// Row index of the stream now in the details panel, or -1 when none; UpdateList resets it
		/// because the old rows are gone.
		/// </summary>
		private int mPreviousIndex;

		/// <summary>
		/// StreamListData entries in the same order as the lstStreams items, so one index addresses
		/// both.
		/// </summary>
		private ArrayList mStreams;

		// Holds information about each stream
		private class StreamListData
		{
			#region Fields

			private Stream mStream;
			public Stream Stream
			{
				get { return mStream; }
			}

			/// <summary>
			/// The icon image index of a stream in the listview
			/// </summary>
			public int Index										
			{
				set { mIndex = value; }
				get { return mIndex; }
			}
			/// <summary>
			/// -1 means no icon image was assigned, and UpdateStream then skips replacing the icon.
			/// </summary>
			private int mIndex = -1;
			#endregion

			#region Constructor
			/// <summary>
			/// Constructor 'StreamListData'. 
			/// </summary>
			public StreamListData(Stream stream)
			{
				mStream = stream;
			}

			#endregion
		}

		private ILogger mLogger;

		#endregion

		#region Properties

		/// <summary>
		/// The streams shown in the list.
		/// </summary>
		public IList Streams
		{
			get
			{
				ArrayList streams = new ArrayList();
				foreach( StreamListData data in mStreams )
					streams.Add( data.Stream );
				return streams;
			}

			// Selecting the first row raises SelectedIndexChanged, which loads that stream into
			// the details panel.
			set { UpdateList(value);
				if( lstStreams.Items.Count > 0 )
					lstStreams.Items[0].Selected = true;
			}
		}	

		public Stream DefaultStream
		{get
			{
				if( lstStreams.CheckedItems.Count > 0 )
					return (mStreams[lstStreams.CheckedIndices[0]] as StreamListData).Stream;
				return null;
			}
				
			set
			{
				if( value == null ) return;
				foreach(StreamListData data in mStreams)
				{
					// Streams are matched by Info.ID, not by reference; each match clears and
					// checks, so with duplicate IDs the last match stays checked.
					if( data.Stream.Info.ID == value.Info.ID )
					{
						ClearChecked();
						lstStreams.Items[mStreams.IndexOf(data)].Checked = true;
						}
				}
			}
		}

		#endregion

		public StreamConfigurationControl()
		{
			InitializeComponent();
			mStreams = new ArrayList();
			lstStreams.Columns.Add("Stream Name",-1, HorizontalAlignment.Left );
			lstStreams.SmallImageList.TransparentColor = Color.Transparent;

			mLogger = EmptyLoggerFactory.GetFromMORepo().CreateNewLogger("ElementEngineCommon", "StreamConfigurationControl");

			mPreviousIndex = -1;
		}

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

		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.grpStreamConfig = new System.Windows.Forms.GroupBox();
			this.grpStreams = new System.Windows.Forms.GroupBox();
			this.grpProperties = new System.Windows.Forms.GroupBox();
			this.streamDetails1 = new Renlerix.Solsavel.Shared.ElementEngineCommon.StreamDetails();
			this.streamIcons = new System.Windows.Forms.ImageList(this.components);
			this.lstStreams = new System.Windows.Forms.ListView();
			this.grpStreamConfig.SuspendLayout();
			this.grpStreams.SuspendLayout();
			this.grpProperties.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpStreamConfig
			// 
			this.grpStreamConfig.Controls.Add(this.grpStreams);
			this.grpStreamConfig.Controls.Add(this.grpProperties);
			this.grpStreamConfig.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpStreamConfig.Location = new System.Drawing.Point(0, 0);
			this.grpStreamConfig.Name = "grpStreamConfig";
			this.grpStreamConfig.Size = new System.Drawing.Size(552, 360);
			this.grpStreamConfig.TabIndex = 0;
			this.grpStreamConfig.TabStop = false;
			this.grpStreamConfig.Text = "Stream Configuration";
			// 
			// grpStreams
			// 
			this.grpStreams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.grpStreams.Controls.Add(this.lstStreams);
			this.grpStreams.Location = new System.Drawing.Point(8, 24);
			this.grpStreams.Name = "grpStreams";
			this.grpStreams.Size = new System.Drawing.Size(232, 328);
			this.grpStreams.TabIndex = 1;
			this.grpStreams.TabStop = false;
			this.grpStreams.Text = "Streams";
			// 
			// grpProperties
			// 
			this.grpProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpProperties.Controls.Add(this.streamDetails1);
			this.grpProperties.Location = new System.Drawing.Point(248, 24);
			this.grpProperties.Name = "grpProperties";
			this.grpProperties.Size = new System.Drawing.Size(296, 328);
			this.grpProperties.TabIndex = 0;
			this.grpProperties.TabStop = false;
			this.grpProperties.Text = "Stream Properties";
			// 
			// streamDetails1
			// 
			this.streamDetails1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.streamDetails1.Location = new System.Drawing.Point(3, 16);
			this.streamDetails1.Name = "streamDetails1";
			this.streamDetails1.Size = new System.Drawing.Size(290, 309);
			this.streamDetails1.Stream = null;
			this.streamDetails1.TabIndex = 0;
			// 
			// streamIcons
			// 
			this.streamIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.streamIcons.ImageSize = new System.Drawing.Size(16, 16);
			this.streamIcons.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lstStreams
			// 
			this.lstStreams.CheckBoxes = true;
			this.lstStreams.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstStreams.FullRowSelect = true;
			this.lstStreams.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lstStreams.HideSelection = false;
			this.lstStreams.Location = new System.Drawing.Point(3, 16);
			this.lstStreams.MultiSelect = false;
			this.lstStreams.Name = "lstStreams";
			this.lstStreams.Size = new System.Drawing.Size(226, 309);
			this.lstStreams.SmallImageList = this.streamIcons;
			this.lstStreams.TabIndex = 0;
			this.lstStreams.View = System.Windows.Forms.View.Details;
			this.lstStreams.SelectedIndexChanged += new System.EventHandler(this.lstStreams_SelectedIndexChanged);
			this.lstStreams.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lstStreams_ItemCheck);
			// 
			// StreamConfigurationControl
			// 
			this.Controls.Add(this.grpStreamConfig);
			this.Name = "StreamConfigurationControl";
			this.Size = new System.Drawing.Size(552, 360);
			this.grpStreamConfig.ResumeLayout(false);
			this.grpStreams.ResumeLayout(false);
			this.grpProperties.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private void lstStreams_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try 
			{
				// Writes back before switching. For example, moving from row 2 to row 5 refreshes
				// row 2 from the details panel, then loads row 5.
				if( mPreviousIndex > -1 )
					UpdateStream( streamDetails1.Stream, mPreviousIndex ); 
				if( lstStreams.SelectedIndices.Count > 0 )
				{
					streamDetails1.Stream = (mStreams[lstStreams.SelectedIndices[0]] as StreamListData).Stream;
					mPreviousIndex = lstStreams.SelectedIndices[0];
				}
				else
					mPreviousIndex = -1;
			}
			catch( System.Exception x )
			{
				mLogger.LogException( x );
			}
		}

		/// <summary>
		/// Delegates entirely to the details panel for the stream it currently shows.
		/// </summary>
		public void GetSettings()
		{
			streamDetails1.GetControlValues();
		}

		private void UpdateList(IList values )
		{
			mPreviousIndex = -1;
			mStreams.Clear();
			lstStreams.Items.Clear();
			foreach( Stream stream in values ) 
				AddStream(stream);
		}

		/// <summary>
		/// Add a new stream to the list.
		/// </summary>
		private void AddStream(Stream s)
		{
			if( s != null )
			{
				StreamListData streamData = new StreamListData(s);
				lstStreams.SmallImageList.Images.Add(s.StreamConfiguration.GetSmallIcon());
				// The icon just added is the last image, so with two images already present this
				// stream gets index 2.
				streamData.Index = lstStreams.SmallImageList.Images.Count-1;
				mStreams.Add(streamData);
				lstStreams.Items.Add( s.StreamConfiguration.Name, streamData.Index );
			}
		}

		/// <summary>
		/// Update the values in a stream.
		/// </summary>
		private void UpdateStream( Stream s, int index )
		{
			try
			{
				// An index outside the list appends the stream as a new row instead of updating
				// one.
				if( ( index < 0 ) || ( index >= lstStreams.Items.Count ))
				{
					AddStream(s);
					return;
				}
		
				StreamListData data = mStreams[index] as StreamListData;
				if( data.Index > -1 )
					lstStreams.SmallImageList.Images[data.Index] = 
						IconFactory.IconToBitmap( s.StreamConfiguration.GetSmallIcon() );
				lstStreams.Items[index].Text = s.StreamConfiguration.Name;
			}
			catch( System.Exception x )
			{
				mLogger.LogException(x);
			}
		}

		private void lstStreams_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// Checking an item unchecks the others first, and the new item becomes checked after
			// the handler returns; an uncheck attempt is forced back to Checked.
			if( e.NewValue == CheckState.Checked )
			{
				ClearChecked();				
				return;
			}
			else
				e.NewValue = CheckState.Checked;
		}

		private void ClearChecked()
		{
			// Detached so that these unchecks are not turned back into checks by the handler.
			lstStreams.ItemCheck -= new ItemCheckEventHandler(lstStreams_ItemCheck);
			foreach(ListViewItem lvi in lstStreams.CheckedItems )
				lvi.Checked = false;
			lstStreams.ItemCheck += new ItemCheckEventHandler(lstStreams_ItemCheck);	
		}
	}
}
