namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	using System;
	using System.Drawing;
	using System.Threading;
	using Renlerix.Utility;
	using ALTITUDECHANNELLib;

/// <summary>
/// Hands out preview thumbnails from the channel's realtime proxy export. mRunning gates the
/// getter, and mGettingProxy is reset while a thumbnail is being fetched, so ChangeProxySource and
/// Stop can wait for that fetch to end.
/// </summary>
public class AltitudeBufferProxy : IAltitudeProxy
{
	//Flag to signal when this should exit
	public bool mRunning; 

	// Interface to AltitudeChannel
	private AltitudeChannel mChannel;

	/// <summary>
	/// Width and height are in pixels and start at 192x108, a 16:9 shape. SetBestFitSize narrows
	/// only the width.
	/// </summary>
	private Size mProxySize;

	// Used for error logging
	private ILogger mLogger;

	// we need to return something - give it the last thumb if there is
	// one for awkward moments when we can't get it.
	byte[] mLastThumb;

	// Object that does the work
	private AltitudeProxyControl mProxyControl;

	// Video source the proxy is exported from
	private VideoSource mVideoSource;

	// Get the proxy from instance - normally 0
	private int mInstance;


	// The class requesting the proxy from AICE uses this object to
	// determine when the proxy has arrived.
	private ManualResetEvent mGettingProxy;


/// <summary>
/// Constructor
/// </summary>
/// <param name="theChannel"></param>
	public AltitudeBufferProxy(AltitudeChannel theChannel )
	{
		mChannel = theChannel;
		mVideoSource = VideoSource.Program;
		mInstance = 0;
		// The export is started with these dimensions, so a later size change reaches the channel
		// only through the next Start or ChangeProxySource.
		mProxySize = new Size(192, 108);
		mLogger = EmptyLoggerFactory.GetFromMORepo().CreateNewLogger("EFX", "Proxy");
		mProxyControl = new AltitudeProxyControl(VideoSource.Program, mChannel);
		// Created signalled so that the first wait in Stop or ChangeProxySource returns at once
		// when no fetch has happened yet.
		mGettingProxy = new ManualResetEvent( true );
	}


/// <summary>
/// Called to set the size of the proxy based on the size of the onscreen (viewport) image.
/// </summary>
/// <param name="resolution"></param>
	public void SetBestFitSize(
		Size resolution)
	{
		// Resets to 192x108 each call so the fit is always worked from the base size, not from the
		// last result.
		mProxySize.Width = 192;
		mProxySize.Height = 108;

		double wMult = (double)resolution.Width / mProxySize.Width;
		double hMult = (double)resolution.Height / mProxySize.Height;

		// A zero viewport dimension gives a zero ratio, so the size is left at 192x108 and the
		// control is not updated.
		if (wMult == 0 || hMult == 0)
		{
			return;
		}

		// Only a viewport narrower than 16:9 shrinks the width. For example, 400x300 gives wMult
		// 2.08 and hMult 2.78, so the width becomes 400/2.78, which is 144.
		if (wMult < hMult)
		{
			mProxySize.Width = (int)(resolution.Width / hMult);
			// The width is rounded up to an even number of pixels. For example, 143 becomes 144.
			if (mProxySize.Width % 2 != 0)
			{
				mProxySize.Width +=1;
			}
		}

		// Width must be specified
		if (mProxySize.Width == 0 )
		{
		  mProxySize.Width = 1;
		}

		mProxyControl.UpdateImageSize(mProxySize);

	}

/// <summary>
/// Start the proxy going - re-sends to all listeners.
/// </summary>
	public void Start()
	{
		mChannel.StartProxyRealtimeExport(
			(int) mVideoSource, 
			mInstance,
			mProxySize.Height,
			mProxySize.Width);

		mRunning = true;

	}

/// <summary>
/// Start exporting a new proxy
/// </summary>
/// <param name="newVideoSource">video source for the new proxy to export</param>
/// <param name="newInstance">bank of video source instance</param>
	public void ChangeProxySource(VideoSource newVideoSource, int newInstance)
	{
		// The new source is stored before the restart, because StartProxyRealtimeExport below
		// reads these fields.
		mVideoSource = newVideoSource;
		mInstance = newInstance;
		// Tell export loop to stop
		mRunning=false;

		// Wait until the export loop has stopped
		mGettingProxy.WaitOne();

		// Stop the channel proxy export
		mChannel.StopProxyRealtimeExport();

		// Start the channel export
		mChannel.StartProxyRealtimeExport(
			(int) mVideoSource, 
			mInstance,
			mProxySize.Height,
			mProxySize.Width);

		// Tell export loop to restart
		mRunning=true;
	}

	
	/// <summary>
	/// Unlike ChangeProxySource, the wait here is limited to 2000 ms, so a fetch that hangs cannot
	/// block shutdown. The export is stopped whether or not the wait timed out.
	/// </summary>
	public void Stop()
	{
		// Tell the export to stop
		mRunning = false;

		// Wait up to 2s to stop - in case something is wrong
		mGettingProxy.WaitOne( 2000);

		mChannel.StopProxyRealtimeExport();
	}
	
/// <summary>
/// This is used to supply a proxy to the viewport.
/// </summary>
	public byte[] ProxyThumbnail
	{
		get
		{
			// While stopped, no fetch is made and the event stays signalled.
			if (true == mRunning) 
			{
				// Tell someone we are getting a proxy!
				mGettingProxy.Reset();
				byte[] thumb = mProxyControl.Thumbnail;

				// Finished getting proxy
				mGettingProxy.Set();

				// A null from the control keeps the previous thumbnail. Before any thumbnail has
				// arrived, the result is null.
				if ( null != thumb )
				{
					mLastThumb = thumb;
				}

				return mLastThumb;
			}			
			else
			{
				// We are no longer running - return the last thumb
				return mLastThumb;
			}
		}
	}
}
}
