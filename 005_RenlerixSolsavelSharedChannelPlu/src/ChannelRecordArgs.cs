/*
 * Carries the audio and video element bundles for one record request, plus an optional group to
 * save them into. The property setters reject a list longer than its limit and replace null with
 * an empty list. The three-argument constructor assigns its lists directly with no checks, so
 * Validate is where both rules are applied together. SaveToGroup is derived from whether a group
 * is set.
 */
using System;
using System.Collections;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{
	[Serializable()]
	public class ChannelRecordArgs
	{
		protected ArrayList mAudioElementBundles;
        protected ArrayList mVideoElementBundles;
        
        protected ElementGroup mGroup;
        #region Properties
 

		/// <summary>
		/// Both limits default to one element per kind; they are protected so a subclass can raise
		/// them before the setters or Validate read them.
		/// </summary>
		protected int MaxAudioElements=1;
		protected int MaxVideoElements=1;
		
        /// <summary>
        /// Needs at least one non-empty list, and no list over its limit. Example: no audio and one
        /// video passes; two audio items with MaxAudioElements of 1 throws "Too many elements". A
        /// null list counts as empty.
        /// </summary>
        public virtual void Validate()
        {
            //gotta have something
            if(mAudioElementBundles == null || mAudioElementBundles.Count ==0)
            {
                if(mVideoElementBundles == null || mVideoElementBundles.Count == 0)
                {
                    throw new ChannelException("No elements selected", ChannelErrorType.InvalidParameters);
                }
            }

            // A null list is skipped here, so only non-null lists are compared with the limits.
            if((mAudioElementBundles != null && mAudioElementBundles.Count > MaxAudioElements) ||
                (mVideoElementBundles != null && mVideoElementBundles.Count > MaxVideoElements))
            {
                throw new ChannelException("Too many elements", ChannelErrorType.InvalidParameters);
            }
        }

		
		/// <summary>
		/// Audio Element(s) to record to
		/// </summary>
		public virtual ArrayList AudioElementBundles
		{
			get{return mAudioElementBundles;}
            set
            {
                // Null becomes an empty list, so after any set the getter returns a list and not
                // null.
                if(value!=null)
                {
                    // A list of exactly MaxAudioElements items is accepted; when this throws, the
                    // previous list is kept.
                    if(value.Count<=MaxAudioElements)
                    {
                        mAudioElementBundles = value;
                    }
                    else
                    {
                        throw new ChannelException("Too many audio elements",
                            ChannelErrorType.InvalidParameters);
                    }
                }
                else
                {
                    mAudioElementBundles = new ArrayList();
                }
            }
		}


		/// <summary>
		/// Video Element(s) to record to
		/// </summary>
		public virtual ArrayList VideoElementBundles
		{
			get{return mVideoElementBundles;}
            set
            {
                if(value!=null)
                {
                    // Same rule as the audio setter: a count equal to the limit passes, and on a
                    // throw the old list stays.
                    if(value.Count<=MaxVideoElements)
                    {
                        mVideoElementBundles = value;
                    }
                    else
                    {
                        throw new ChannelException("Too many video elements",
                            ChannelErrorType.InvalidParameters);

                    }
                }
                else
                {
                    mVideoElementBundles = new ArrayList();
                }
            }
		}


		/// <summary>
		/// Group to save the above element(s) to.
		/// </summary>
		public virtual ElementGroup Group
		{
            get{return mGroup;}
			set{mGroup = value;}
		}

		


		public virtual bool SaveToGroup
		{
            get
            {
                // True exactly when a group has been assigned, by the constructor or by the Group
                // setter.
                return !(mGroup == null);
            }
		}
		#endregion
		#region Constructors
		public ChannelRecordArgs()
		{
			mAudioElementBundles = new ArrayList();
			mVideoElementBundles = new ArrayList();

			mGroup = null;
		}
        
        /// <summary>
        /// Nulls or oversized lists pass through unchecked here; call Validate before using the
        /// result.
        /// </summary>
        public ChannelRecordArgs(ArrayList audioElements,
			ArrayList videoElements, ElementGroup group)
		{
			mAudioElementBundles = audioElements;
			mVideoElementBundles = videoElements;

			mGroup = group;
		}

        #endregion

	}

	
}
