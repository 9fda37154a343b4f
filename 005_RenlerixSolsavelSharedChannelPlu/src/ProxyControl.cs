using System;
using System.Drawing;
using System.Windows.Forms;

using Renlerix.Utility;
using Tester;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	public class ProxyControl : UserControl,IProxyControl
	{
		
		public const int Duration = 50;

		protected IS3Display pbxThumb;
		#region Instance Variables
		protected uint mLastThumbWidth;
		protected IProxyController mController;
		protected IDragDropHandler mDragDropHandler;
		protected ILogger mLogger;
		#endregion Instance Variables


		#region Properties
		/// <summary>
		/// Property to get/set the ProxyProvider 
		/// </summary>
		public IProxyProvider ProxyProvider
		{
			// Returns null when there is no controller, and setting the provider is silently
			// ignored in that case.
			get{ return ((mController==null)?null:mController.ProxyProvider);}
			set
			{
				if (mController!=null)
					mController.ProxyProvider = value;
			}
		}

		public System.Windows.Forms.UserControl ProxyUserControl
		{
			get { return this;}
		}
		#endregion Properties

		public ProxyControl():this(null)
		{
		}
	
		protected ImageProcessing mIP = new ImageProcessing();
		public ProxyControl(IProxyController theController)
		{
			InitializeComponent();
			
			mController = theController;

			if(mController != null)
			{
				mController.AddProxyControl(this);
			}

			// The logger is created after the controller is attached, so UpdateThumbnail calls
			// that arrive before this line would find mLogger still null.
			mLogger=EmptyLoggerFactory.GetFromMORepo().CreateNewLogger("ChannelController","ProxyControl");
		}

		#region Private Methods
		private void InitializeComponent()
		{
			this.pbxThumb = new Tester.IS3Display();
			this.SuspendLayout();
			// 
			// pbxThumb
			// 
			this.pbxThumb.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.pbxThumb.Center = true;
			this.pbxThumb.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pbxThumb.DotNetBitmap = null;
			this.pbxThumb.Fill = false;
			this.pbxThumb.Location = new System.Drawing.Point(0, 0);
			this.pbxThumb.Name = "pbxThumb";
			this.pbxThumb.RGBBytes = new byte[0];
			this.pbxThumb.Size = new System.Drawing.Size(192, 108);
			this.pbxThumb.TabIndex = 0;
			// 
			// ProxyControl
			// 
			this.Controls.Add(this.pbxThumb);
			this.Name = "ProxyControl";
			this.Size = new System.Drawing.Size(192, 108);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Make sure to unsubscribe from thumbnail updates when the window is closed
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// The controller is detached and cleared before base disposal so it stops pushing
			// thumbnails to a disposed control, and a second Dispose call does nothing.
			if (mController!=null)
			{
				mController.RemoveProxyControl(this);
				mController=null;
			}
			base.Dispose(disposing);
		}
		#endregion
	
		#region IProxyControl Members
		/// <summary>
		/// The window will be allowed to specify the size of the Proxy Control
		/// </summary>
		public System.Drawing.Size ProxySize
		{
			get{return this.Size;}
		}

		public IntPtr ProxyHandle
		{
			get{ return this.pbxThumb.Handle; }
		}

		public IDragDropHandler DragDropHandler
		{
			set { mDragDropHandler = value; }
		}
 		
		/// <summary>
		/// Times to update the thumbnail. This method should be thread safe, ready to accept multiple concurrent calls
		/// </summary>
		public void UpdateThumbnail(byte[] theThumb)
		{
			// Call self on UI thread if necessary
            if (InvokeRequired)
            {
                // Calls from other threads are queued onto the UI thread with BeginInvoke and
                // return at once, so the caller never waits for the redraw.
                UpdateThumbDel del= new UpdateThumbDel(UpdateThumbnail);
				object[] p = {theThumb};
                BeginInvoke(del, p);
                return;
            }
			// Any failure while loading the buffer is logged and swallowed so a bad thumbnail
			// cannot bring down the caller or the UI thread.
			try
			{
				// Fill the thumbnail object with memory buffer
				if (theThumb != null)
					pbxThumb.MemoryBuffer = theThumb;

				// Look for thumbnail anomalies and fix problems
				if (mLastThumbWidth != pbxThumb.ImageWidth)
				{
					// The width is remembered so the full repaint happens only when the image
					// width changes, not on every frame.
					mLastThumbWidth = pbxThumb.IS3Img.Width;
					pbxThumb.Invalidate( true );
				}
			}
			catch(Exception ex)
			{
				mLogger.LogException(ex);
			}
		}

		bool IProxyControl.Created
		{
			get{return this.Created;}
		}
		#endregion
	}

	[Serializable()]
	public class ChannelException : System.ApplicationException
	{
		/// <summary>
		/// Stays Unknown unless a constructor taking a ChannelErrorType sets it.
		/// </summary>
		protected ChannelErrorType mChannelErrorType = ChannelErrorType.Unknown;

		public ChannelException() : base()
		{
		}
	
		public ChannelException(string message) : base(message)
		{
		}
	
		public ChannelException(string message, ChannelErrorType type) : base(message)
		{
			mChannelErrorType = type;
		}
		/// <summary>
		/// The type name doubles as the message text.
		/// </summary>
		public ChannelException(ChannelErrorType type) : base( type.ToString() )
		{
			mChannelErrorType = type;
		}
	
	}
}
