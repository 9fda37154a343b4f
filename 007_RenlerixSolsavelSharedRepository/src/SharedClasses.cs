/*
 * Models a group of audio and video clip elements that is shown as one item, together with its
 * thumbnail, loop range, presets and expiry date. Each group caps its live audio and video counts.
 * Elements removed after being saved stay in the lists flagged Removed until Saved() purges them,
 * so counts, capacity checks and equality skip them. The primary element is recomputed on each
 * read: a flagged or first live video, else the longest audio. PrimaryElement turns that choice
 * into frame ranges, and Element resolves its file across a primary and a secondary drive. The
 * static ProxyDrive should be set before any group is built, because each constructor snapshots
 * it.
 */
using System;
using System.Diagnostics;
using System.Security.Permissions;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using Renlerix.Utility;

namespace Renlerix.Solsavel.Shared.RepositoryCommon
{
	#region Groups
	/// <summary>
	/// Holds GroupVideoElement and GroupAudioElement instances in two lists, each capped by a
	/// maximum count of elements not flagged Removed.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ElementGroup : BasicItem
	{
		#region Constants
		public const int MaxUIDLength = 12;
		/// <summary>
		/// Sentinel for endless looping; the NumLoopIterations getter maps any stored value of zero
		/// or less to it, so 0 and -5 both read back as -1.
		/// </summary>
		public const int InfiniteIterations = -1;
		#endregion

		#region Fields
		// Containers for elements
		protected uint mMaxAudioElements = (uint)4;
		/// <summary>
		/// Default caps of 4 audio and 2 video; CanAddAudio and CanAddVideo compare them with
		/// counts that exclude Removed elements.
		/// </summary>
		protected uint mMaxVideoElements = (uint)2;
		/// <summary>
		/// Only the Add methods and the copy constructor append here, and foreach loops in this
		/// class cast every item to the group element type.
		/// </summary>
		protected ArrayList mVideoElements;
		protected ArrayList mAudioElements;

		// Misc
		protected string mLabel = "";
		protected bool mLoopEnabled = false;
		/// <summary>
		/// Loop frames are checked against the primary element only when a setter runs while
		/// looping is enabled; otherwise they are stored as given.
		/// </summary>
		protected int mLoopInFrame = 0;
		protected int mLoopOutFrame = 0;
		protected int mNumLoopIterations = InfiniteIterations;
		/// <summary>
		/// Group-specific thumbnail bytes; while null, thumbnail lookups fall back to the primary
		/// video's own thumbnail.
		/// </summary>
		protected byte[] mThumbnail = null;
        protected int mThumbFrame = 0;
		/// <summary>
		/// Cached decoded image, built lazily by GetThumbnail and dropped by SetThumbnail so the
		/// next read rebuilds it.
		/// </summary>
		protected Image mThumbImage = null;
		protected bool mShowFirstFrameOnCue = true;
		protected bool mShowIDOnCue = false;
		protected string mAudioPreset = string.Empty;
		protected string mVideoPreset = string.Empty;
		/// <summary>
		/// The property setter and the copy constructor both refuse null or empty values, so once
		/// set through them this keeps a non-empty value, "A" by default.
		/// </summary>
		protected string mCamioVirtualChannel = "A";
		protected DateTime mExpirationDate = DateTime.Today;

		/// <summary>
		/// A single wrapper reused for the group's lifetime; the PrimaryElement getter reassigns
		/// its Element on each read.
		/// </summary>
		protected PrimaryElement mPrimaryElement = new PrimaryElement();
		#endregion

		#region Static Fields
		/// <summary>
		/// Shared by all groups; each instance copies the value into mProxyLocation when
		/// constructed, so later changes do not reach existing groups.
		/// </summary>
		protected static string mProxyDrive;
		protected static string mSecondaryProxyDrive;
		protected string mProxyLocation;
		#endregion

		#region Constructors
		public ElementGroup()
		{
			mVideoElements = new ArrayList();
			mAudioElements = new ArrayList();
			SetProxyFile();
		}

		/// <summary>
		/// Takes base data from item, then calls the base ResetID before the proxy location is
		/// captured.
		/// </summary>
		public ElementGroup(BasicItem item) : base(item)
		{
			mVideoElements = new ArrayList();
			mAudioElements = new ArrayList();
			ResetID();
			SetProxyFile();
		}

		public ElementGroup(uint maxAudio, uint maxVideo)
		{
			mVideoElements = new ArrayList();
			mAudioElements = new ArrayList();
			mMaxAudioElements = maxAudio;
			mMaxVideoElements = maxVideo;
			SetProxyFile();
		}

		public ElementGroup(BasicItem item, uint maxAudio, uint maxVideo) : base(item)
		{
			mVideoElements = new ArrayList();
			mAudioElements = new ArrayList();
			ResetID();
			mMaxAudioElements = maxAudio;
			mMaxVideoElements = maxVideo;
			SetProxyFile();
		}


		/// <summary>
		/// Deep copy: element lists are rebuilt from per-element copy constructors, so edits to the
		/// copy's elements do not touch the source's, and Removed elements are copied as well. The
		/// cached image is not copied and is rebuilt on demand.
		/// </summary>
		public ElementGroup(ElementGroup source) : base(source)
		{
			// Copy all primitive members of the source group
			mLabel = source.Label;
			mLoopEnabled = source.LoopEnabled;
			mLoopInFrame = source.LoopInFrame();
			mLoopOutFrame = source.LoopOutFrame();
			mNumLoopIterations = source.NumLoopIterations;
			// Only the date part is kept, matching the ExpirationDate setter.
			mExpirationDate = source.ExpirationDate.Date;

			// Reset all reference type members of this group
			mVideoElements = new ArrayList();
			mAudioElements = new ArrayList();

			mThumbFrame = source.ThumbFrame;

			// Copy flags associated with group
			mShowFirstFrameOnCue = source.ShowFirstFrameOnCue;
			mShowIDOnCue = source.ShowIDOnCue;

			// Copy audio/video presets
			mAudioPreset = source.AudioPreset;
			mVideoPreset = source.VideoPreset;
			// Keeps the default channel when the source has none.
			if (source.CamioVirtualChannel != null && source.CamioVirtualChannel != string.Empty)
			{
				mCamioVirtualChannel = source.CamioVirtualChannel;
			}
			// Copy the thumbnail, if it exists
			mThumbnail = source.Thumbnail;

			// Copy size restrictions
			mMaxAudioElements = source.MaxAudioElements;
			mMaxVideoElements = source.MaxVideoElements;

			// Copy video elements
			foreach (GroupVideoElement sourceElement in source.VideoElements)
			{
				mVideoElements.Add(new GroupVideoElement(sourceElement));
			}

			// Copy audio elements
			foreach (GroupAudioElement sourceElement in source.AudioElements)
			{
				mAudioElements.Add(new GroupAudioElement(sourceElement));
			}
			SetProxyFile();
		}
		#endregion

		#region Methods
		/// <summary>
		/// Chooses source bytes first: the group's own thumbnail, else the primary video's. If the
		/// primary video's GroupY equals its Y, that video builds the image itself. A cached image
		/// is reused when possible; otherwise one is built from the bytes. Any exception yields
		/// null.
		/// </summary>
		[ComVisible(false)]
		public Image GetThumbnail()
		{
			try
			{
				byte[] imageDataBytes;
				
				//original thumbnail
                if (mThumbnail == null)
				{
					if (PrimaryVideo == null)
                        return null;                   
                    else if ((PrimaryVideo.GroupY == PrimaryVideo.Y))
                        return PrimaryVideo.GetThumbnail();
                    else
                        imageDataBytes = PrimaryVideo.Thumbnail;
				}
				//group thumbnail of primary clip
				else
				{                               
                     imageDataBytes = mThumbnail;    
				}
                //we already have a thumbnail, but can we give it to someone?
                if (null != mThumbImage)
                {
                    // A cached image is handed back only when it lives in this application domain;
                    // a remoting proxy is replaced by a freshly built image.
                    if (!System.Runtime.Remoting.RemotingServices.IsObjectOutOfAppDomain(mThumbImage))
                    {
                        return mThumbImage;
                    }
                }
                // A group with its own thumbnail bytes but no primary video also returns null at
                // this point.
                if (null == PrimaryVideo)
                {
                    return null;
                }
                // A nonzero GroupY replaces the 0.0 crop with the fixed fraction, and FullScreen
                // lowers pixelSize from 3 to 1; both go to ImageProcessing.GetThumbnail.
                double cropTop = 0.0;
                if (PrimaryVideo.GroupY != 0)
                    cropTop = 0.6666666666666666;
                int pixelSize = 3;
                if (PrimaryVideo.FullScreen)
                    pixelSize = 1;
                mThumbImage = Renlerix.Utility.ImageProcessing.GetThumbnail(imageDataBytes, cropTop, pixelSize);
				return mThumbImage;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Uses the same precedence as GetThumbnail, own bytes then the primary video's, but
		/// returns raw bytes with no cropping or caching.
		/// </summary>
		public byte[] GetThumbnailBytes()
		{
			if (mThumbnail != null)
				return mThumbnail;
			else if (PrimaryVideo != null)
				return ((GroupVideoElement)(PrimaryVideo)).Thumbnail;
			else
				return null;
		}

		/// <summary>
		/// Clearing the cached image makes the next GetThumbnail call decode the new bytes.
		/// </summary>
		public void SetThumbnail(byte[] bytes, int frame)
		{
			mThumbFrame = frame;
			mThumbnail = bytes;
			mThumbImage = null;
		}
		#endregion

		#region Properties
        /// <summary>
        /// The stored value is the given folder with a "Groups" subfolder appended and created if
        /// missing; for example, setting "media" stores "media\Groups". Path.Combine throws on a
        /// null value.
        /// </summary>
        public static string ProxyDrive
        {
            get
            {
                return mProxyDrive;
            }
            set
            {
                mProxyDrive = System.IO.Path.Combine(value, "Groups");
                if (!Directory.Exists(mProxyDrive))
                {
                    Directory.CreateDirectory(mProxyDrive);
                }
            }
        }

        /// <summary>
        /// A null value is ignored and leaves the old setting in place. A folder that does not
        /// exist stores an empty string. An existing folder gets "Groups" appended and created, so
        /// unlike ProxyDrive the base folder must already exist.
        /// </summary>
        public static string SecondaryProxyDrive
        {
            get
            {
                return mSecondaryProxyDrive;
            }
            set
            {
                if (value != null)
                {
                    if (Directory.Exists(value))
                    {
                        mSecondaryProxyDrive = System.IO.Path.Combine(value, "Groups");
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

		/// <summary>
		/// Derived from the primary element, so each read reruns the primary selection and may flag
		/// a video as primary.
		/// </summary>
		public MediaType MediaType
		{
			get
			{
				if (PrimaryElement.Element != null)
					return PrimaryElement.Element.MediaType;
				else
					return RepositoryCommon.MediaType.NoType;
			}
		}

		public bool ShowFirstFrameOnCue
		{
			get
			{
				return mShowFirstFrameOnCue;
			}
			set
			{
				mShowFirstFrameOnCue = value;
			}
		}

		public bool ShowIDOnCue
		{
			get
			{
				return mShowIDOnCue;
			}
			set
			{
				mShowIDOnCue = value;
			}
		}

        /// <summary>
        /// A preset path is kept only if the file exists at the time of setting; anything else
        /// stores an empty string.
        /// </summary>
        public string AudioPreset
        {
            set
            {
                if (value != null && File.Exists(value))
                {
                    mAudioPreset = value;
                }
                else
                {
                    mAudioPreset = string.Empty;
                }
            }
            get
            {
                return mAudioPreset;
            }
        }

        public string VideoPreset
        {
            set
            {
                if (value != null && File.Exists(value))
                {
                    mVideoPreset = value;
                }
                else
                {
                    mVideoPreset = string.Empty;
                }
            }
            get
            {
                return mVideoPreset;
            }
        }

        /// <summary>
        /// Null or empty assignments are ignored, so the previous channel stays.
        /// </summary>
        public string CamioVirtualChannel
        {
            set
            {
                if (value != null && value != string.Empty)
                {
                    mCamioVirtualChannel = value;
                }
            }
            get
            {
                return mCamioVirtualChannel;
            }
        }

		/// <summary>
		/// Null when the recomputed primary is audio or when no element is available.
		/// </summary>
		public GroupVideoElement PrimaryVideo
		{
			get
			{
				return PrimaryElement.Element as GroupVideoElement;
			}
		}

		/// <summary>
		/// Selection order: with no live video, the longest live audio element or null. Otherwise,
		/// the first video whose PrimaryVideo flag is set; failing that, the first video not
		/// flagged Removed, which is then flagged permanently. For example, with [A Removed, B
		/// Active, C Active] and no flags, B is flagged and returned.
		/// </summary>
		public PrimaryElement PrimaryElement
		{
			// Primary element is now computed rather than defined
			get
			{
				if (0 == NumVideoElements)
				{
					// No video? no worries.  Primary audio it is...or not
					mPrimaryElement.Element = GetLongestAudioElement();
				}
				else
				{
					// iterate through all video elements.  If one has primary property
					// set as true, we are done, and that is the primary video element
					foreach (GroupVideoElement gve in mVideoElements)
					{
						if(gve.PrimaryVideo)
						{
							mPrimaryElement.Element = gve;
							return mPrimaryElement;
						}
					}
					// no primary element chosen, choose first non-deleted video
					foreach (GroupVideoElement gve in mVideoElements)
					{
						if(gve.ElementState != GroupElementState.Removed)
						{
							mPrimaryElement.Element = gve;
							gve.PrimaryVideo = true;
							return mPrimaryElement;
						}
					}
				}
				return mPrimaryElement;
			}
		}

        /// <summary>
        /// The raw frame saved with SetThumbnail; ThumbFrame adds the fallback to the primary
        /// video.
        /// </summary>
        public int SaveThumbFrame
        {
            get
            {
                return mThumbFrame;
            }
        }

		public DateTime ExpirationDate
		{
			set
			{
				mExpirationDate = value.Date;
			}
			get
			{
				return mExpirationDate;
			}
		}
		/// <summary>
		/// Follows the same precedence as GetThumbnailBytes, so the frame always matches the bytes
		/// that would be used.
		/// </summary>
		public int ThumbFrame
		{
			get
			{
				if (mThumbnail != null)
					return SaveThumbFrame;
				else if (PrimaryVideo != null)
					return PrimaryVideo.ThumbFrame;
				else
					return (int) 0;
			}
		}

		public byte[] Thumbnail
		{
			get
			{
				return mThumbnail;
			}
		}

		/// <summary>
		/// Removed elements are excluded; this count drives capacity checks, equality and primary
		/// selection.
		/// </summary>
		public int NumVideoElements
		{
			get
			{
				int numVideoElements = 0;
				foreach (GroupVideoElement element in mVideoElements)
				{
					// removed elements shouldn't be counted against the total
					if (element.ElementState != GroupElementState.Removed)
						numVideoElements++;
				}

				return numVideoElements;
			}
		}

		public int NumAudioElements
		{
			get
			{
				int numAudioElements = 0;
				foreach (GroupAudioElement element in mAudioElements)
				{
					// removed elements shouldn't be counted against the total
					if (element.ElementState != GroupElementState.Removed)
						numAudioElements++;
				}

				return numAudioElements;
			}
		}

		public uint MaxAudioElements
		{
			get
			{
				return mMaxAudioElements;
			}
		}

		public uint MaxVideoElements
		{
			get
			{
				return mMaxVideoElements;
			}
		}

		public string Label
		{
			get
			{
				return mLabel;
			}
			set
			{
				mLabel = value;
			}
		}

		public bool LoopEnabled
		{
			get
			{
				return mLoopEnabled;
			}
			set
			{
				mLoopEnabled = value;
			}
		}

		/// <summary>
		/// Exposed as a method so it can pair with the validating setter overload that needs a
		/// frame rate.
		/// </summary>
		public int LoopInFrame()
		{
			return mLoopInFrame;
		}

		/// <summary>
		/// Bounds are inclusive and checked only when a primary element exists and looping is
		/// enabled. With a primary video running from 100 to 500, an in-frame of 50 or 600 throws
		/// and 300 is stored. Enabling looping later does not recheck stored values.
		/// </summary>
		public void LoopInFrame(int inFrame, Renlerix.Utility.TimeCode.FrameRates frameRate)
		{
			if (PrimaryElement.Element == null || !mLoopEnabled)           //clip no loaded
			{
				mLoopInFrame = inFrame;
			}
			else if (inFrame > PrimaryElement.EndFrame(frameRate))
			{
				throw new ArgumentException("Looping start frame must be less than group end frame");
			}
			else if (inFrame < PrimaryElement.StartFrame(frameRate))
			{
				throw new ArgumentException("Looping start frame must be greater than video clip start frame");  
			}
			else
			{
				mLoopInFrame = inFrame;
			}
		}


		public int LoopOutFrame()
		{
			return mLoopOutFrame;
		}

		/// <summary>
		/// Checks against the primary end frame and the current loop-in frame, so the in-frame
		/// should be set first. With in 300 and end 500, 250 and 501 throw; the start frame is not
		/// checked here.
		/// </summary>
		public void LoopOutFrame(int outFrame, Renlerix.Utility.TimeCode.FrameRates frameRate)
		{
			if(PrimaryElement.Element == null || !mLoopEnabled)
			{
				mLoopOutFrame = outFrame;
			}
			else
			{
				if(outFrame > PrimaryElement.EndFrame(frameRate))
					throw new ArgumentException("Looping end frame must be less than group end frame");

				if(outFrame < mLoopInFrame)
					throw new ArgumentException("Looping end frame must come after looping start frame");

				mLoopOutFrame = outFrame;
			}
		}

		public int NumLoopIterations
		{
			set
			{
				mNumLoopIterations = value;
			}
			get
			{
				return mNumLoopIterations > 0 ? mNumLoopIterations : InfiniteIterations;
			}
		}

		/// <summary>
		/// Returns a new list, videos then audio, that includes Removed elements; the list is
		/// separate but its items are the group's own element objects.
		/// </summary>
		public ArrayList Elements
		{
			get
			{
				ArrayList elements = new ArrayList();
				elements.AddRange(mVideoElements);
				elements.AddRange(mAudioElements);
				return elements;
			}
		}

		/// <summary>
		/// A read-only live view over the internal list, Removed elements included.
		/// </summary>
		public ArrayList VideoElements
		{
			get
			{
				return ArrayList.ReadOnly(mVideoElements);
			}
		}

		public ArrayList AudioElements
		{
			get
			{
				return ArrayList.ReadOnly(mAudioElements);
			}
		}

		public bool CanAddAudio
		{
			get
			{
				// With a cap of 4, three active and two Removed elements give 3 < 4, so another
				// audio element can still be added.
				return NumAudioElements < mMaxAudioElements;
			}
		}

		public bool CanAddVideo
		{
			get
			{
				return NumVideoElements < mMaxVideoElements;
			}
		}
        /// <summary>
        /// Adds one to make an inclusive frame count: start 100 and end 500 give 401. With no
        /// primary element, Length is 0 and this returns 1. Exceptions from the length calculation
        /// give 0.
        /// </summary>
        public int Frames(Renlerix.Utility.TimeCode.FrameRates frameRate)
		{
			try
			{
				return (PrimaryElement.Length(frameRate)+1);
			}
			catch(Exception)
			{
                return (int)0;
			}
		}

        public string ProxyLocation
        {
            get
            {
                return mProxyLocation;
            }
        }
		#endregion
	
		#region Element-Manipulation Methods
		/// <summary>
		/// Persisted elements are matched by ID and unpersisted ones by Identifier. Removed
		/// elements are included, which lets AddVideoClip reactivate them. Returns null when there
		/// is no match.
		/// </summary>
		public GroupVideoElement GetVideoElement(VideoElement element)
		{
			GroupVideoElement checkElement;
			if (element.IsPersisted)
			{
				foreach (GroupVideoElement video in mVideoElements)
				{
					if (video.ID == element.ID)
						return video;
				}
			}
			else
			{
				foreach (GroupVideoElement video in mVideoElements)
				{
					checkElement = video;
					if (checkElement.Identifier == element.Identifier)
						return video;
				}
			}
			return null;
		}

		public GroupAudioElement GetAudioElement(AudioElement element)
		{
			GroupAudioElement checkElement;
			if (element.IsPersisted)
			{
				foreach (GroupAudioElement audio in mAudioElements)
				{
					if (audio.ID == element.ID)
						return audio;
				}
			}
			else
			{
				foreach (GroupAudioElement audio in mAudioElements)
				{
					checkElement = audio;
					if (checkElement.Identifier == element.Identifier)
						return audio;
				}
			}
			return null;
		}

		/// <summary>
		/// The capacity check comes first, so reactivating a Removed element also needs a free
		/// slot. A matching Removed element is set back to Active, the stored instance rather than
		/// data. A live match throws. A new element moves from Nothing to Added and is appended.
		/// </summary>
		public void AddVideoClip(GroupVideoElement data)
		{
			if(CanAddVideo)
			{
				GroupVideoElement element = GetVideoElement(data);
				
				if(element != null)
				{
					// The element was previously added, and then removed...reactivate it.
					if(element.ElementState == GroupElementState.Removed)
					{
						element.ElementState = GroupElementState.Active;
					}
					else
					{
						throw new Exception("Element already exists in group");
					}
				}
				else
				{
					// If element state is not changed yet, then new/copy is already generated
					// otherwise, changes are only made in current instance
					if(data.ElementState == GroupElementState.Nothing)
					{
						data.ElementState = GroupElementState.Added;
					}					

					mVideoElements.Add(data);
				}
			}
			else
			{
				throw new Exception("Cannot add any more video elements to this group");
			}

			// Uses the cached primary slot without recomputing it: if that slot holds audio, the
			// new video takes over as primary.
			if (mPrimaryElement.Element is GroupAudioElement)
			{
				data.PrimaryVideo = true;
				mPrimaryElement.Element = data;
			}
			// Swaps the primary flag to the incoming element only when the current primary video
			// lacks video and the new one has it. When the cached slot is null, neither branch
			// runs and the getter picks a primary on its next read.
			if (mPrimaryElement.Element is GroupVideoElement)
			{
				// If adding non-primary video and primary video does not have video,
				// set new element as primary
				if ((PrimaryVideo.HasVideo == false) && (data.HasVideo == true))
				{
					GroupVideoElement gve = mPrimaryElement.Element as GroupVideoElement;
					if (gve != null)
					{
						gve.PrimaryVideo = false;
					}
					data.PrimaryVideo = true;
					mPrimaryElement.Element = data;
				}
			}
		}

		/// <summary>
		/// Only persisted elements are looked up, so an unpersisted element is always appended. The
		/// primary element is not changed here.
		/// </summary>
		public void AddAudioClip(GroupAudioElement data)
		{
			if(CanAddAudio)
			{
				GroupAudioElement element = null;
				if(data.IsPersisted)
					element = GetAudioElement(data);
				
				if(element != null)
				{
					// The element was previously added, and then removed...reactivate it.
					if(element.ElementState == GroupElementState.Removed)
						element.ElementState = GroupElementState.Active;
					else
						throw new Exception("Element already exists in group");
				}
				else
				{
					// If element state is not changed yet, then new/copy is already generated
					// otherwise, changes are only made in current instance
					if(data.ElementState == GroupElementState.Nothing)
						data.ElementState = GroupElementState.Added;

					mAudioElements.Add(data);
				}
			}
			else
				throw new Exception("Cannot add any more audio elements to this group");
		}

		/// <summary>
		/// The flag is cleared first so the getter's flag loop cannot choose this element again.
		/// Elements never saved (Added) leave the list at once; others are flagged Removed for
		/// Saved() to purge.
		/// </summary>
		public void RemoveVideoClip(GroupVideoElement data)
		{
			data.PrimaryVideo = false;
			if(data.ElementState == GroupElementState.Added)
				mVideoElements.Remove(data);
			else
				data.ElementState = GroupElementState.Removed;

			// We've removed the element in the group, remove the primary element as well
			if(PrimaryVideo == data)
				mPrimaryElement.Element = null;
		}
 
		/// <summary>
		/// Clears the cached primary whenever it is audio, whichever audio element was removed; the
		/// next read picks the longest remaining one.
		/// </summary>
		public void RemoveAudioClip(GroupAudioElement data)
		{
			if(data.ElementState == GroupElementState.Added)
				mAudioElements.Remove(data);
			else
				data.ElementState = GroupElementState.Removed;

			// We've removed the element in the group, remove the primary element as well
			if(PrimaryElement.Element is GroupAudioElement)
				mPrimaryElement.Element = null;
		}

		/// <summary>
		/// Drops every video entry, Removed ones included, so Saved() will not see them; the cached
		/// primary is cleared to match.
		/// </summary>
		public void ClearVideoClips()
		{
			mVideoElements.Clear();
			mPrimaryElement.Element = null;
		}

		public void ClearAudioClips()
		{
			mAudioElements.Clear();
		}

		/// <summary>
		/// Iterates over array snapshots because removing from an ArrayList during its own foreach
		/// throws InvalidOperationException. Removed elements are purged and Added ones become
		/// Active; other states are left alone.
		/// </summary>
		public void Saved()
		{
			// Handle removing and updating audio elements
			Array audioElements = mAudioElements.ToArray();
			foreach(GroupAudioElement element in audioElements)
			{
				if(element.ElementState == GroupElementState.Removed)
					mAudioElements.Remove(element);

				// Clear out state flag
				if(element.ElementState == GroupElementState.Added)
					element.ElementState = GroupElementState.Active;
			}

			// Handle removing and updating video elements
			Array videoElements = mVideoElements.ToArray();
			foreach(GroupVideoElement element in videoElements)
			{
				if(element.ElementState == GroupElementState.Removed)
					mVideoElements.Remove(element);

				// Clear out state flag
				if(element.ElementState == GroupElementState.Added)
					element.ElementState = GroupElementState.Active;
			}
		}

		/// <summary>
		/// After the base call, each live child is re-instanced as a copy and marked Added so it is
		/// saved as a new entity. Removed children are left untouched.
		/// </summary>
		public override void InstanceAsCopy()
		{
			base.InstanceAsCopy ();

			// Wipe out all item IDs for this group's children...modifying these instances
			// will not update the database, thus that must be modified separately as a
			// new entity
			foreach(GroupVideoElement video in mVideoElements)
			{
				if(video.ElementState != GroupElementState.Removed)
				{
					video.InstanceAsCopy();
					video.ElementState = GroupElementState.Added;
				}
			}

			foreach(GroupAudioElement audio in mAudioElements)
			{
				if(audio.ElementState != GroupElementState.Removed)
				{
					audio.InstanceAsCopy();
					audio.ElementState = GroupElementState.Added;
				}
			}
		}
		#endregion

		#region Comparison methods
		/// <summary>
		/// Overloads rather than overrides Equals. It checks scalar settings first, then live
		/// element counts. Each live element must then find a matching element in the other group
		/// by ID or Identifier, and base equality is checked last. NumLoopIterations compares
		/// normalized values, so 0 and -1 count as equal.
		/// </summary>
		public bool Equals(ElementGroup group)
		{
			if(group == null)
				return false;

			// First, compare primitives
			if(group.DateCreated         != mDateCreated   ||
				mLabel                   != group.Label    ||
				mLoopEnabled             != group.LoopEnabled  ||
				mLoopInFrame             != group.LoopInFrame()     ||
				mLoopOutFrame            != group.LoopOutFrame()    ||
				NumLoopIterations        != group.NumLoopIterations ||
				mExpirationDate.Date     != group.ExpirationDate.Date||
				ThumbFrame				 != group.ThumbFrame 		||
				mShowFirstFrameOnCue	 != group.ShowFirstFrameOnCue ||
				mShowIDOnCue			 != group.ShowIDOnCue		||
				mAudioPreset			 != group.AudioPreset		||
				mVideoPreset			 != group.VideoPreset		||
				mCamioVirtualChannel	 != group.CamioVirtualChannel		
				)
			{
				return false;
			}

			// Compare videos
			if(NumVideoElements != group.NumVideoElements)
				return false;

			if(NumAudioElements != group.NumAudioElements)
				return false;

			foreach(GroupVideoElement video in mVideoElements)
			{
				if(video.ElementState == GroupElementState.Removed)
					continue;

				if(!video.Equals(group.GetVideoElement(video)))
				   return false;
			}
			// Compare audios
			foreach(GroupAudioElement audio in mAudioElements)
			{
				if(audio.ElementState == GroupElementState.Removed)
					continue;

				if(!audio.Equals(group.GetAudioElement(audio)))
				   return false;
			}
			return base.Equals(group);
		}

		/// <summary>
		/// Bounds are inclusive: with a video from 100 to 500, 100 and 500 are in range and 501 is
		/// not. Audio primaries start at 0 and end at their in-group length.
		/// </summary>
		public bool FrameInRange(int frame, Renlerix.Utility.TimeCode.FrameRates frameRate)
		{
			if (PrimaryElement.Element == null)
				return false;

			if(frame < PrimaryElement.StartFrame(frameRate))
				return false;

			if(frame > PrimaryElement.EndFrame(frameRate))
				return false;

			if(frame < 0)
				return false;

			return true;
		}

		/// <summary>
		/// Passes the in-group length at the caller's rate through SamplesToFrame on the longest
		/// element; returns 0 when there is no live audio.
		/// </summary>
		public int GetLongestAudioLength(Renlerix.Utility.TimeCode.FrameRates frameRate)
		{
			GroupAudioElement elem = GetLongestAudioElement();
			if (elem == null)
				return 0;
			else
				return elem.SamplesToFrame(elem.LengthInGroup(frameRate), frameRate);
		}

		/// <summary>
		/// Lengths are always compared at the NTSC rate regardless of the caller's rate. The strict
		/// greater-than keeps the earlier element on ties, and Removed elements are skipped.
		/// </summary>
		public GroupAudioElement GetLongestAudioElement()
		{
			GroupAudioElement longest = null;
			foreach(GroupAudioElement element in mAudioElements)
			{
				if(element.ElementState == GroupElementState.Removed)
					continue;

				if(longest == null || element.LengthInGroup(Renlerix.Utility.TimeCode.FrameRates.NTSC) > longest.LengthInGroup(Renlerix.Utility.TimeCode.FrameRates.NTSC))
					longest = element;
			}
			return longest;
		}
		#endregion

		#region ICloneable Members
		/// <summary>
		/// Delegates to the deep-copying constructor.
		/// </summary>
		public override BasicItem Copy()
		{
			ElementGroup group = new ElementGroup(this);
			return group;
		}
		#endregion

		#region Helpers
		/// <summary>
		/// Snapshots the static proxy drive; the assertion fires only in debug builds, so release
		/// builds keep a null location silently.
		/// </summary>
		protected void SetProxyFile()
		{
			mProxyLocation = ProxyDrive;
			Debug.Assert(mProxyLocation != null, "Proxy location not set correctly???");
		}
		#endregion
	}
	#endregion

	#region Listener Management
	/// <summary>
	/// Captures the listener's ID at construction, so later ID changes on the listener are not
	/// reflected; a null listener throws when ID is read.
	/// </summary>
	public struct ListenerData
	{
		public IRepositoryListener Listener;
		public string ID;

		public ListenerData(IRepositoryListener listener)
		{
			Listener = listener;
			ID = listener.ID;
		}
	}
	#endregion

	#region Primary Element
	/// <summary>
	/// A primary element is the associated video or audio that we use on the server to reference the group
	/// </summary>
	[Serializable]
	public class PrimaryElement
	{
		protected Element mPrimaryElement;

		public PrimaryElement()
		{
		}

		public Element Element
		{
			set
			{
				mPrimaryElement = value;
			}
			get
			{
				return mPrimaryElement;
			}
		}

		/// <summary>
		/// The frame rate is ignored for video. An audio primary trips a debug assertion and gives
		/// 0, as does no element.
		/// </summary>
		public int StartFrame(Renlerix.Utility.TimeCode.FrameRates frameRate)
		{
			if (mPrimaryElement is GroupVideoElement)
			{
				return ((GroupVideoElement)(mPrimaryElement)).StartFrame;
			}
			else if (mPrimaryElement is GroupAudioElement)
			{
				Debug.Assert(false, "Primary element is audio - use audio start object, not frame");
				return 0;
			}
			else
				return 0;
		}

		/// <summary>
		/// An audio primary uses its in-group length at the given rate as its end frame; with no
		/// element the result is 0.
		/// </summary>
		public int EndFrame(Renlerix.Utility.TimeCode.FrameRates frameRate)
		{
			if (mPrimaryElement is GroupVideoElement)
			{
				return ((GroupVideoElement)(mPrimaryElement)).EndFrame;
			}
			else if (mPrimaryElement is GroupAudioElement)
			{
				return ((GroupAudioElement)(mPrimaryElement)).LengthInGroup(frameRate);
			}
			else
				return 0;
		}

		public int Length(Renlerix.Utility.TimeCode.FrameRates frameRate)
		{
			// End minus start, without the inclusive +1 that ElementGroup.Frames adds: a video
			// from 100 to 500 gives 400. The result is 0 whenever TotalLength is 0.
			return TotalLength(frameRate) != 0 ? (EndFrame(frameRate) - StartFrame(frameRate)) : 0;
		}

		/// <summary>
		/// Video reports its stored frame count, audio computes one at the given rate, and anything
		/// else gives 0.
		/// </summary>
		public int TotalLength(Renlerix.Utility.TimeCode.FrameRates frameRate)
		{
			if (mPrimaryElement is GroupVideoElement)
			{
				return ((GroupVideoElement)(mPrimaryElement)).Frames;
			}
			else if (mPrimaryElement is GroupAudioElement)
			{
				return ((GroupAudioElement)(mPrimaryElement)).Frames(frameRate);
			}
			else
				return 0;
		}

		/// <summary>
		/// Only a video primary carries a frame rate; audio or no element yields the enum default.
		/// </summary>
		public Renlerix.Utility.TimeCode.FrameRates FrameRate
		{
			get
			{
				if (mPrimaryElement is GroupVideoElement)
				{
					return ((GroupVideoElement)(mPrimaryElement)).FrameRate;
				}
				else
					return default(Renlerix.Utility.TimeCode.FrameRates);
			}
		}
	}
	#endregion

	#region Elements
	[Serializable]
	public class Element : BasicItem
	{
		#region Fields
		protected string mFilename;
		protected int mNumGroups;
		protected MediaType mMediaType;
		#endregion

		#region Constructors
		public Element()
		{
		}

        /// <summary>
        /// Copies file, group count and media type after base copying.
        /// </summary>
        public Element(Element e) : base(e)
		{
			mFilename = e.Filename;
			mNumGroups = e.NumGroups;
			mMediaType = e.MediaType;
		}
		#endregion

		#region Properties
		public MediaType MediaType
		{
			get
			{
				return mMediaType;
			}
			// Invalid media types are silently ignored, keeping the previous value.
			set
			{
				if(value.IsValid())
					mMediaType = value;
			}
		}

		public virtual int NumGroups
		{
			get
			{
				return mNumGroups;
			}
			set
			{
				mNumGroups = value;
			}
		}
		
		public virtual string Filename
		{
			get
			{
				return mFilename;
			}
			set
			{
				mFilename = value;
			}
		}

		/// <summary>
		/// Checks the stored path as given, not the drive-resolved path from FilenameOnDrives.
		/// </summary>
		public virtual bool Exists
		{
			get
			{
				if(Filename == null || Filename.Length == 0)
					return false;
				return File.Exists(Filename);
			}
		}
		#endregion

		/// <summary>
		/// Where the stored file name stands: under drive, or under secondaryDrive when secondary
		/// storage is on (the element types keep their own drives).
		/// </summary>
		protected string FilenameOnDrives(string drive, string secondaryDrive)
		{
			// Null or empty names are returned unchanged, with no drive prefix.
			if ( mFilename == null || mFilename.Length == 0 )
			{
				return mFilename;
			}

			// Only the file name is kept; the folder always comes from the given drive or
			// secondary drive.
			string filename = Path.Combine(drive,Path.GetFileName(mFilename));

			// The secondary drive is tried only when the primary-drive path is missing and
			// secondary storage is enabled; otherwise the primary path is returned even if no file
			// exists there.
			if (!File.Exists(filename) && SecondaryStorageEnabled)
			{
				filename = Path.Combine(secondaryDrive,Path.GetFileName(mFilename));

				if (!File.Exists(filename))
				{
					// When the file is on neither drive, the Creation behaviour picks the path to
					// report. For "clip.mov" with drives "primary" and "secondary", Secondary
					// yields "secondary\clip.mov" and any other value yields "primary\clip.mov".
					switch(Creation)
					{
						case OperationalBehavior.Secondary:
							filename = Path.Combine(secondaryDrive,Path.GetFileName(mFilename));
							break;
						default:
							filename = Path.Combine(drive,Path.GetFileName(mFilename));
							break;
					}
				}
			}

			return filename;
		}
	}
	#endregion
}
