/*
 * Abstract base for target definers. It keeps a target type ID, the supported media types, default
 * options and a synchronized table of supported transitions keyed by transition ID. Each
 * constructor registers the no-transition entry and sets it as the default, so
 * GetSupportedTransition has a fallback. Subclasses add entries with AddSupportedTransition and
 * may replace the default with SetDefaultTransition, which only accepts IDs already in the table.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using Renlerix.Asset;
using Renlerix.Communications.Services;
using Renlerix.Utility.Options;


namespace Renlerix.Target
{

	[Serializable]
	[ComVisible (false)]
	public abstract class TargetDefiner : BaseObjectDefinerWithOptions
	{
		/// <summary>
		/// Keys for the SerializationInfo entries; the deserialization constructor and
		/// GetObjectData must use the same names.
		/// </summary>
		private const string TargetTypeIDName =  "TargetID";
		private const string MediaTypeName =  "mediatypes";
		private const string TransitionTypeName =  "transitions";
		private const string DefaultTransitionName = "default";
		private const string DefaultOptionsName = "defaultoptions";

		protected string mTargetTypeID;
		protected MediaTypeCollection mMediaTypes;
		/// <summary>
		/// Maps transition ID to ITransitionType; every assignment wraps it with
		/// Hashtable.Synchronized.
		/// </summary>
		protected Hashtable mSupportedTransitions;
		protected OptionCollection mDefaultOptions;

		/// <summary>
		/// Besides deserialization, it is set only by SetDefaultTransition, which requires its ID
		/// to be a key in mSupportedTransitions.
		/// </summary>
		private ITransitionType mDefaultTransition;

        protected TargetDefiner(string id, string targetTypeID, MediaTypeCollection supportedMediaTypes) : this(id, targetTypeID, supportedMediaTypes, null) 
        {
        }
        
        protected TargetDefiner(string id, string targetTypeID, MediaTypeCollection supportedMediaTypes, Hashtable supportedTransitions) : base(id, ServiceProvider.Instance.ServiceDefiner)
        {
			mTargetTypeID = targetTypeID;
			mMediaTypes = supportedMediaTypes;
			// Hashtable.Clone makes a shallow copy, so later changes to the caller's table do not
			// reach this target, but the transition objects are shared. The no-transition entry
			// added next overwrites any caller entry keyed by NoTransitionID.
			if (supportedTransitions==null)
				mSupportedTransitions = Hashtable.Synchronized(new Hashtable());
			else
				mSupportedTransitions = Hashtable.Synchronized(supportedTransitions.Clone() as Hashtable);

			//Add In the No Transition which is the default for everybody
			mSupportedTransitions[TransitionType.NoTransitionID] = TransitionType.CreateNoTransitionInstance();
			// This must follow the table entry above. SetDefaultTransition ignores an ID that is
			// not in the table, which would leave the default null.
			SetDefaultTransition(TransitionType.CreateNoTransitionInstance());

			mDefaultOptions = new OptionCollection();

        }

		protected void AddSupportedTransition(ITransitionType transition) 
		{
			// An entry with the same ID is replaced, including the built-in no-transition entry.
			mSupportedTransitions[transition.ID] = transition;
		}

        /// <summary>
        /// Hands out a clone rather than the stored instance. An unknown ID, for example a
        /// misspelled one, falls back to a clone of DefaultTransition, which on a freshly built
        /// target is the no-transition type.
        /// </summary>
        public ITransitionType GetSupportedTransition(string transitionID)
		{
			if (mSupportedTransitions.Contains(transitionID))
				return ((ICloneable)(mSupportedTransitions[transitionID] as ITransitionType)).Clone() as ITransitionType;
			else
				return (DefaultTransition as ICloneable).Clone() as ITransitionType;
		}


		#region SERIALIZATION_METHODS

		protected TargetDefiner(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
			mTargetTypeID = info.GetString(TargetTypeIDName);
			mMediaTypes = info.GetValue(MediaTypeName, typeof(MediaTypeCollection)) as MediaTypeCollection;
			// A plain copy of the table is serialized (Mono can't serialize the Synchronized
			// wrapper), so it is wrapped again as the constructors do.
			mSupportedTransitions = Hashtable.Synchronized(info.GetValue(TransitionTypeName, typeof(Hashtable)) as Hashtable);
			mDefaultTransition = info.GetValue(DefaultTransitionName, typeof(ITransitionType)) as ITransitionType;
			mDefaultOptions = info.GetValue(DefaultOptionsName, typeof(OptionCollection)) as OptionCollection;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);  // We need to call the BaesObjectDefiner
			info.AddValue(TargetTypeIDName, TargetTypeID);
			info.AddValue(MediaTypeName, MediaTypes);
			info.AddValue(TransitionTypeName, new Hashtable(mSupportedTransitions));
			info.AddValue(DefaultTransitionName, DefaultTransition);
			info.AddValue(DefaultOptionsName, DefaultOptions);
		}

		#endregion

		#region CLASS_PROPERTIES

		public string TargetTypeID
		{
			get {
				return mTargetTypeID;
			}
		}

		public MediaTypeCollection MediaTypes 
		{
			get {
				return mMediaTypes;
			}
		}

		/// <summary>
		/// Yields the stored instances themselves, unlike GetSupportedTransition, which returns
		/// clones.
		/// </summary>
		public ICollection SupportedTransitions
		{
			get {
				return mSupportedTransitions.Values;
			}
		}

		public ITransitionType DefaultTransition
		{
			get {
				return mDefaultTransition;
			}
		}

		/// <summary>
		/// A null argument means the no-transition type. A transition whose ID is not already in
		/// the table is silently ignored and the old default stays, so subclasses must call
		/// AddSupportedTransition first.
		/// </summary>
		protected void SetDefaultTransition(ITransitionType theType)
		{
			// The lock makes the null substitution, membership check and assignment one step for
			// other callers that lock this object.
			lock (this) {
				if (theType == null)
					theType = TransitionType.CreateNoTransitionInstance();

				if (mSupportedTransitions.Contains(theType.ID))
					mDefaultTransition = theType;
			}
		}


		public OptionCollection DefaultOptions
		{
			get {
				return mDefaultOptions;
			}
		}



		#endregion
	}
}
