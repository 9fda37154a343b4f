/*
 * Shows a thumbnail control for one video source of an Altitude channel, with a context menu whose
 * checked item mirrors the selected source. The Thumbnail getter pulls the current proxy frame
 * from the channel into a reusable image buffer, converts it, and returns JPEG bytes. The buffer
 * size is set by UpdateImageSize and defaults to 192 by 108 at construction, so callers must
 * resize it before reading a larger frame. Setting VideoSource, clicking a menu item and the Load
 * event all go through UpdateCheck.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ALTITUDECHANNELLib;

using Renlerix.Utility.Imaging.IS3;
using Renlerix.Solsavel.Shared.ChannelPlugIn;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	public class AltitudeProxyControl : ProxyControl
	{
		protected System.Windows.Forms.ContextMenu ctmProxyType;
		private System.Windows.Forms.MenuItem menuVideo;
		private System.Windows.Forms.MenuItem menuAlpha;
		private System.Windows.Forms.MenuItem menuLive;

		private AltitudeChannel mChannel;
		private VideoSource mVideoSource;
		/// <summary>
		/// Reusable 24-bit buffer that GetProxyImage writes into and that is then encoded to JPEG;
		/// it is replaced whenever UpdateImageSize runs.
		/// </summary>
		private Img mImg;

		public VideoSource VideoSource { get { return mVideoSource; } set { mVideoSource = value; UpdateCheck(); } }
		public byte[] Thumbnail
		{
			get
			{
				try
				{
					// Without a channel the buffer is encoded as it stands, so the JPEG shows
					// whatever the buffer last held.
					if( mChannel != null ) 
					{

						IntPtr imgPtr = mImg.pImg;
						mChannel.GetProxyImage( (int) imgPtr );
						mImg.SwapRandB();
						// need to flip since the image was re-ordered.
						IS3.Proc.IS3VerticalFlipImage( mImg.pImg, mImg.Stride, mImg.Height );
					}
					return mImg.GetJpgBytes();
				}
				catch(Exception e)
				{
					// Any failure in capture or encoding is logged and the thumbnail is reported
					// as null instead of throwing.
					mLogger.LogException(e);
					return null;
				}
			}
		}
		public AltitudeProxyControl(VideoSource type, AltitudeChannel theChannel)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			DefaultInitialize();

			mChannel = theChannel;
			VideoSource = type;
		}
		public AltitudeProxyControl(VideoSource type)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			DefaultInitialize();

			mChannel = null;
			VideoSource = type;
		}
		public AltitudeProxyControl( VideoSource type, IProxyController p ):base(p)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			DefaultInitialize();

			// VideoSource is set here before the control is created, so UpdateCheck returns early.
			// The Load handler registered below applies the check once the control exists. The
			// other two constructors register no such handler.
			VideoSource = type;
		
			// DO NOT REMOVE THIS CODE
			Load += new System.EventHandler( AltitudeProxyControl_Load );
		}

		public void UpdateImageSize( Size resolution ) 
		{
			mImg = new Img( 24, (uint)resolution.Width, (uint)resolution.Height );
		}

		protected void DefaultInitialize() 
		{
			Size size = new Size( 192, 108 );
			UpdateImageSize( size );
		}

		#region Windows Designed Generated Code
		private void InitializeComponent()
		{
			this.ctmProxyType = new System.Windows.Forms.ContextMenu();
			this.menuVideo = new System.Windows.Forms.MenuItem();
			this.menuAlpha = new System.Windows.Forms.MenuItem();
			this.menuLive = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// pbxThumb
			//
			this.pbxThumb.Name = "pbxThumb";
			this.pbxThumb.RGBBytes = new byte[0];
			this.pbxThumb.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pbxThumb_MouseMove);
			// 
			// ctmProxyType
			//
			this.ctmProxyType.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuVideo,
																						 this.menuAlpha,
																						 this.menuLive});
			// 
			// menuVideo
			// 
			this.menuVideo.Checked = true;
			this.menuVideo.Index = 0;
			this.menuVideo.Text = "Video";
			this.menuVideo.Visible = false;
			this.menuVideo.Click += new EventHandler( this.menuVideo_Click );
			// 
			// menuAlpha
			// 
			this.menuAlpha.Index = 1;
			this.menuAlpha.Text = "Alpha";
			this.menuAlpha.Visible = false;
			this.menuAlpha.Click += new EventHandler( this.menuAlpha_Click );
			// 
			// menuLive
			// 
			this.menuLive.Index = 2;
			this.menuLive.Text = "Live";
			this.menuLive.Visible = false;
			this.menuLive.Click += new EventHandler( this.menuItem1_Click );
			// 
			this.ContextMenu = this.ctmProxyType;
			// 
			// AltitudeProxyControl
			// 
			this.Name = "AltitudeProxyControl";
			this.ResumeLayout(false);
		}
		#endregion

		private void UpdateCheck()
		{
			try
			{
				// Menu items are only updated once the control is created; earlier calls do
				// nothing.
				if( !Created ) return;

				foreach( MenuItem item in this.ctmProxyType.MenuItems )
				{
					item.Checked = false;
				}
				// Any other VideoSource value leaves every item unchecked.
				switch( mVideoSource ) 
				{
					case VideoSource.Program:	menuVideo.Checked = true;	break;
					case VideoSource.Key:		menuAlpha.Checked = true;	break;
					case VideoSource.LiveVideo: menuLive.Checked = true;	break;
				}
			}
			catch( Exception e ) 
			{
				mLogger.LogException( e );
			}
		}

		#region Events
	
		private void menuVideo_Click(object sender, System.EventArgs e)
		{
			mVideoSource = VideoSource.Program;
			UpdateCheck();
		}
		private void menuAlpha_Click(object sender, System.EventArgs e)
		{
			mVideoSource = VideoSource.Key;
			UpdateCheck();
		}

		private void AltitudeProxyControl_Load(object sender, System.EventArgs e)
		{
			UpdateCheck();
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			mVideoSource = VideoSource.LiveVideo;
			UpdateCheck();
		}

		private void pbxThumb_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// This reads the live mouse-button state rather than the event's state. A drag starts
			// only while the left button is held and a drag handler is set.
			if( mDragDropHandler != null )
				if( (Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left )
					mDragDropHandler.StartDragDrop();
		}
	#endregion


	}
}
