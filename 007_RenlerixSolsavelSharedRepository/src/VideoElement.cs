/*
 * Models one video-and-key media element whose storage locations come from static drive settings
 * shared by every instance, while each instance carries frame geometry, frame rate, content flags
 * and raw thumbnail bytes. The proxy folder is read into each object when it is constructed, so
 * ProxyDrive should be assigned before elements are created. Thumbnail bytes are turned into an
 * Image on demand and cached until new bytes replace them. Copy goes through the copy constructor,
 * which re-reads the current proxy folder instead of taking the source's.
 */
using System;
using Renlerix.Utility;
using Renlerix;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;

namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	[Serializable]
	public class VideoElement : Element
	{
		public const ElementContent DefaultElementContent = ElementContent.VideoAndKey;
		public const int FrameHeight = 1080;
		public const int FrameWidth = 1920;
		public const int ThumbHeight = 108;
		public const int ThumbWidth = 192;
		public const int LowerThirdY = 720;
		
		protected static string mDrive;
		protected static string mSecondaryDrive;
		protected static string mProxyDrive;
		protected static string mSecondaryProxyDrive;

		public static string Drive
		{
			get { return mDrive; }
			set { mDrive = value; }
		}

		public static string SecondaryDrive
		{
			get { return mSecondaryDrive; }
			set
			{
				// Directory.Exists is false for null or a missing path, so either one clears the
				// secondary drive to an empty string instead of keeping an unusable path.
				if (Directory.Exists(value))
				{
					mSecondaryDrive = value;
				}
				else
				{
					mSecondaryDrive = string.Empty;
				}
			}
		}

		public static string ProxyDrive
		{
			get { return mProxyDrive; }
			set
			{
				// The given root gets a "Video Elements" subfolder that is created if absent, so
				// "D:\" becomes "D:\Video Elements"; a null value makes Path.Combine throw.
				mProxyDrive = Path.Combine(value,"Video Elements");
				if (!Directory.Exists(mProxyDrive))
				{
					Directory.CreateDirectory(mProxyDrive);
				}
			}
		}

		public static string SecondaryProxyDrive
		{
			get { return mSecondaryProxyDrive; }
			set 
			{
				// Null leaves the previous value untouched, while a path that does not exist
				// clears the setting to an empty string.
				if (value!=null)
				{
					if (Directory.Exists(value))
					{
						mSecondaryProxyDrive = Path.Combine(value,"Video Elements");
						if (!Directory.Exists(mSecondaryProxyDrive))
						{
							Directory.CreateDirectory(mSecondaryProxyDrive);
						}
					}
					else
					{
						mSecondaryProxyDrive = string.Empty;
					}
				}
			}
		}

		protected int mFrames;
		protected int mX = 0;
		protected int mY = 0;
		protected byte[] mThumbnail;
		Image mThumbImage = null;
		protected int mDefaultTrack = 1;
		protected int mThumbFrame;

		ElementContent mElementContent;
		protected Renlerix.Utility.TimeCode.FrameRates mFrameRate;
		protected bool mIsProgressive;
		protected string mProxyLocation;

		public bool HasVideo
		{
			get
			{
				// VideoAndKey counts as both video here and key in HasKey; NoValue counts as
				// neither.
				return mElementContent == ElementContent.Video || mElementContent == ElementContent.VideoAndKey;
			}
		}

		public int DefaultTrack
		{
			get { return mDefaultTrack; }
			set { mDefaultTrack = value; }
		}

		public int X
		{
			get { return this.mX; }
			set { mX = value; }
		}

		public int Y
		{
			get { return this.mY; }
			set  { mY = value; }
		}

		public bool FullScreen
		{
			get	
			{ 
				return true;
			}
		}

		public int Frames
		{
			get { return mFrames; }
			set { mFrames = value; }
		}
		protected int mWidth;
		protected int mHeight;
		protected Image mIcon;

		public int Width
		{
			get { return mWidth; }
			set {  mWidth = value; }
		}


		public int Height
		{
			get { return mHeight; }
			set  { mHeight = value; }
		}

		public bool HasKey
		{
			get
			{
				return mElementContent == ElementContent.Key || mElementContent == ElementContent.VideoAndKey;
			}
		}

		public ElementContent ElementContent
		{
			get
			{
				return this.mElementContent;
			}
		}


		static VideoElement()
		{
			if (string.IsNullOrEmpty(mDrive))
			{
				// Defaults Drive to the root of the system directory, for example
				// "C:\Windows\System32\" gives "C:\"; the public setter can override it later.
				mDrive = Directory.GetDirectoryRoot(Environment.SystemDirectory + Path.DirectorySeparatorChar);
			}
		}

		public VideoElement()
		{
			mMediaType = MediaType.UncompressedHDVideo;
			mElementContent = ElementContent.NoValue;
			// Takes a snapshot of ProxyDrive, so later changes to the static setting do not move
			// existing elements.
			SetProxyFile();
		}

		
		public VideoElement( VideoElement e ):base(e)
		{
			// The thumbnail array is shared by reference with the source, while the cached Image
			// is not carried over and is rebuilt on first use.
			this.mThumbFrame = e.ThumbFrame;
			this.mThumbnail = e.Thumbnail;
			this.mHeight = e.Height;
			this.mX = e.X;
			this.mY = e.Y;
			this.mWidth = e.Width;
			this.mHeight = e.Height;
			this.mFrames = e.Frames;
			this.mMediaType = e.MediaType;
			this.mElementContent = e.ElementContent;
			this.DefaultTrack = e.DefaultTrack;
			this.mFrameRate = e.FrameRate;
			this.mIsProgressive = e.IsProgressive;
			SetProxyFile();
		}

		~VideoElement()
		{
		}

		/// <summary>
		/// Returns an Image for the element, built from the stored thumbnail data.
		/// </summary>
		[ComVisible(false)]
		public Image GetThumbnail()
		{
			try
			{
				if (mThumbImage != null)
				{
					// The cached image is reused only when it lives in this app domain; otherwise
					// it is rebuilt from the stored bytes.
					if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(mThumbImage))
						return mThumbImage;
				}

				if (mThumbnail == null)
				{
					return null;
				}

				double CropFactor = 0;
				// A non-zero Y selects a crop factor of 720 / 1080, about 0.667; Y of zero leaves
				// it at 0.
				if (mY != 0) CropFactor = (double)LowerThirdY / (double)FrameHeight;

				int AspectRatio = 3;
				// FullScreen always returns true, so AspectRatio is always 1 here.
				if ( FullScreen )
					AspectRatio = 1;

				mThumbImage = ImageProcessing.GetThumbnail ( mThumbnail, CropFactor, AspectRatio ); 
				
				return mThumbImage;

			}
			catch(System.Exception)
			{
				// Any failure while building the image is swallowed and reported as no thumbnail.
				return null;
			}
		}

		public void SetThumbnail(byte[] bytes, int frame)
		{
			mThumbFrame = frame;
			mThumbnail = bytes;
			// Dropping the cached image forces the next GetThumbnail call to rebuild from the new
			// bytes.
			mThumbImage = null;
		}

		public void SetElementContent( ElementContent content)
		{
			// Content can be set only once, while it is still NoValue; a second call throws. The
			// copy constructor assigns the field directly and bypasses this check.
			if ( mElementContent ==ElementContent.NoValue ) 
				mElementContent = content;
			else
				throw new System.Exception("Element content already set");
		}

		private void SetProxyFile()
		{
			mProxyLocation = ProxyDrive;
		}

		public int ThumbFrame
		{
			get 
			{
				return mThumbFrame;
			}
		}
				
		public byte[] Thumbnail
		{
			get 
			{
				return mThumbnail;
			}
		}

		public override string Filename
		{
			get
			{
				// The getter resolves the name against the current static drives on each read,
				// while the setter stores only the raw name.
				return FilenameOnDrives(Drive, SecondaryDrive);
			}
			set
			{
				mFilename = value;
			}
		}

		public Renlerix.Utility.TimeCode.FrameRates FrameRate
		{
			get
			{
				return mFrameRate;
			}
			set
			{
				mFrameRate = value;
			}
		}

		public bool IsProgressive
		{
			get
			{
				return mIsProgressive;
			}
			set
			{
				mIsProgressive = value;
			}
		}

		public string ProxyLocation
		{
			get { return mProxyLocation; }
		}

		#region ICloneable Members

		public override BasicItem  Copy()
		{
			VideoElement clone = new VideoElement(this);
			return clone;
		}

		#endregion

	}
}
