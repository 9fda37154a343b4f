/*
 * Defines the shared state and behaviour of a playlist item: an ID, one cloned target, a table of
 * triggers keyed by trigger ID, enabled and available flags, and a set of options including
 * alignment index, two-stage take and thumbnail. The static constructor registers the two option
 * prototypes once, and each instance constructor adds its own clones of them, so the typed option
 * properties can cast the looked-up options directly. AddTrigger keeps the immediate and wait
 * triggers mutually exclusive and records the trigger name among the options. GetObjectData and
 * the serialization constructor must write and read the same keys, and CreateCopy rebuilds target,
 * triggers, flags and thumbnail on a copy that the base class creates.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using Renlerix.Utility.Options;
using Renlerix.Target;
using Renlerix.Status;
using Renlerix.Asset;
using Renlerix.Asset.Options;

namespace Renlerix.Playlist
{
	/// <summary>
	/// Abstract implementation of an IPlaylistItem. 
	/// </summary>
    [Serializable]
    public abstract class BasePlaylistItem : BaseObjectDefinerWithOptions, IPlaylistItem
	{
        /// <summary>
        /// Assigned to Options.OptionCollectionType by the id constructor, so the item's option
        /// collection is tagged as a playlist item collection.
        /// </summary>
        public const string PlaylistItemType = "D70EA9B0-D331-44b6-BC9C-988324CEFBAF";

		/// <summary>
		/// Option IDs: the target and target-options IDs are used only by AddExtraOptions, and the
		/// trigger ID only by AddTrigger.
		/// </summary>
		public const string TargetOptionID = "C15B064D-246A-4bb2-88A8-F6CD609C9B09";
		public const string TargetOptionsID = "D69C2466-5819-41ea-9773-EDDE31AA9E67";
        public const string TriggerOptionID = "E758D5D4-EB1A-4f71-B4F5-4725AE786DD7";
        /// <summary>
        /// Parsed into Guids for the registered prototypes and also used as string keys in the
        /// AlignmentIndex and TwoStageTake lookups, so both forms must name the same option.
        /// </summary>
        public const string AlignmentIndexID= "8B36D554-07DF-47fb-B5C5-41E6B5230B52";
        public const string TwoStageTakeID = "BEDD8F56-6920-4695-B65E-37622D3F09C5";

		/// <summary>
		/// Keys shared by GetObjectData and the serialization constructor; each value must be read
		/// under the exact key it was written with, because SerializationInfo throws when a
		/// requested key is missing.
		/// </summary>
		private const string EnabledName = "enabled";
		private const string TargetName = "targets";
		private const string TriggerName = "triggers";
		private const string AvailableName = "available";
        private const string IDNAME = "ID";
        private const string NeedsUpdateString = "NeedsUpdate";
        private const string MPPositionString = "MasterPlaylistPosition";
        private const string BaseItemNameString = "BaseItemName";
        private const string StoryIdString = "StoryID";
        private const string ItemClassString = "ItemClassString";
        private const string PhysicalChannelString = "PhysicalChannel";
        private const string DeviceNameString = "DeviceName";

        /// <summary>
        /// Aliases of the trigger definer IDs that AddTrigger and HasImmediateTrigger compare
        /// against; the wait trigger is the one treated as manual.
        /// </summary>
        private const string ImmediateTriggerUUID = TriggerDefiner.ImmediateTriggerID;
        private const string ManualTriggerID = TriggerDefiner.WaitTriggerID;

        /// <summary>
        /// Prototypes built once in the static constructor; instances hold clones of them rather
        /// than the prototypes themselves.
        /// </summary>
        public static readonly IntOption AlignmentIndexOption;
        public static readonly BoolOption TwoStageTakeOption;

		protected bool mEnabled;
		/// <summary>
		/// Holds a clone made by SetTarget, so later edits to the caller's target object do not
		/// reach this item.
		/// </summary>
		private PlaylistTarget mTarget;
		/// <summary>
		/// Keyed by trigger definer ID, so at most one trigger of each kind is held at a time.
		/// </summary>
		private Hashtable mTriggers;
		protected bool mAvailable;
        protected bool mNeedsUpdate;
        protected string mID;
        private int mMasterPlaylistPosition;
        private string m_BaseObjectName;
        private string m_StoryID;
        private string m_ItemClassID;
        private string mDeviceName;
        private int mPhysicalChannel;
        private bool mRetainedItem;

        public string ItemClass
		{
            get { return m_ItemClassID; }
            set { m_ItemClassID = value; }
		}

        public string StoryId
        {
            get { return m_StoryID; }
            set { m_StoryID = value; }
        }

        public bool RetainedItem
        {
            get { return mRetainedItem; }
            set { mRetainedItem = value; }
        }

        /// <summary>
        /// Define the known options 
        /// </summary>
        static BasePlaylistItem()
        {
            // Default value is 0; column info is set for both the playlist and playlist item
            // tables before registration, so KnownOptions receives the fully configured prototype.
            BasePlaylistItem.AlignmentIndexOption = new IntOption(new Guid(AlignmentIndexID), "Alignment Index", "The 0-based index of the absolute position of this items ItemGroup");
            BasePlaylistItem.AlignmentIndexOption.ColumnData.SetColumnTableInfo(OptionTableType.Playlist, true, false);
            BasePlaylistItem.AlignmentIndexOption.ColumnData.SetColumnTableInfo(OptionTableType.PlaylistItem, true, false);
            BasePlaylistItem.AlignmentIndexOption.Value = 0;

            KnownOptions.RegisterOptionPrototype(BasePlaylistItem.AlignmentIndexOption);

            // Registered the same way as the alignment option, but no value is assigned here.
            BasePlaylistItem.TwoStageTakeOption = new BoolOption(new Guid(TwoStageTakeID), "Two Stage Take", "When true, the take is a two stage process, manual load, manual take");
            BasePlaylistItem.TwoStageTakeOption.ColumnData.SetColumnTableInfo(OptionTableType.Playlist, true, false);
            BasePlaylistItem.TwoStageTakeOption.ColumnData.SetColumnTableInfo(OptionTableType.PlaylistItem, true, false);

            KnownOptions.RegisterOptionPrototype(BasePlaylistItem.TwoStageTakeOption);
        }

		/// <summary>
		/// Creates an item with a new unique ID.
		/// </summary>
		public BasePlaylistItem()
            : this(Guid.NewGuid().ToString())
		{
            this.UpdateOption(AlignmentIndexOption.Clone());
            this.UpdateOption(TwoStageTakeOption.Clone());
            this.mNeedsUpdate = false;
		}

        public BasePlaylistItem(string id)
            : base(id, Renlerix.Playlist.PlaylistUtility.PlaylistServiceDefiner)
        {
            // Kept in its own field because the ID property is overridden to return this field.
            this.mID = id;

            // A plain Hashtable here; AddTrigger guards its writes with lock(this), while the
            // serialization constructor uses a synchronized wrapper instead.
            this.mTriggers = new Hashtable();
            // because all items have at least one trigger
            // immediate is provided on construction
            this.AddTrigger(TriggerDefiner.CreateImmediateTrigger());

            // Tags the option collection with the playlist item type ID.
            this.Options.OptionCollectionType = BasePlaylistItem.PlaylistItemType;

            this.mAvailable = true;

            // Each item gets its own clones, so setting AlignmentIndex or TwoStageTake on one item
            // does not change the prototypes or any other item.
            this.UpdateOption(AlignmentIndexOption.Clone());
            this.UpdateOption(TwoStageTakeOption.Clone());
            // Cleared after the option calls, so a newly constructed item starts with NeedsUpdate
            // false regardless of what the earlier steps did.
            this.mNeedsUpdate = false;
        }

		/// <summary>
		/// Adds the target's definer name and the target's option collection as two extra options;
		/// it reads mTarget directly, so a target must be set before this runs.
		/// </summary>
		protected override void AddExtraOptions(OptionCollection theCollection)
		{
			StringOption target = new StringOption();
			target.Value = this.mTarget.TargetDefiner.Name;
			target.OptionId = new Guid(TargetOptionID);
			target.Name = "Target";
			target.Description = "Target responsible for performing take action";
			theCollection.AddOption(target);
			
			OptionCollectionOption collection = new OptionCollectionOption();
			collection.Value = this.mTarget.OptionCollection;
			collection.Name = "Target Options";
			collection.Description = "Target Options";
			collection.OptionId = new Guid(TargetOptionsID);
			theCollection.AddOption(collection);
		}

        public string DeviceName
        {
            get { return mDeviceName; }
            set { mDeviceName = value; }
        }

        public int PhysicalChannel
        {
            get { return mPhysicalChannel; }
            set { mPhysicalChannel = value; }
        }

        /// <summary>
        /// Default stage returned for loading; subclasses may override it.
        /// </summary>
        public virtual TakeStage LoadTakeStage
        {
            get { return TakeStage.LoadedStage; }
        }

        public int MasterPlaylistPosition
        {
            get { return mMasterPlaylistPosition; }
            set { mMasterPlaylistPosition = value; }
        }

        /// <summary>
        /// Returns whether the item has an immediate trigger.
        /// </summary>
        public bool HasImmediateTrigger
        {
            get
            {
                // Iterates the snapshot returned by Triggers; after the wait trigger has been
                // added, AddTrigger has removed the immediate trigger, so this returns false.
                foreach (PlaylistTrigger theTrigger in this.Triggers)
                    if (theTrigger.TriggerDefiner.ID == ImmediateTriggerUUID)
                        return true;
                return false;
            }
        }

        public bool TwoStageTake
        {
            // Casts the option found under TwoStageTakeID; the instance constructors add a clone
            // of the prototype, so the lookup finds a BoolOption.
            get { return ((BoolOption)this.Options[TwoStageTakeID]).Value; }
            set { ((BoolOption)this.Options[TwoStageTakeID]).Value = value; }
        }

        public int AlignmentIndex
        {
            get { return ((IntOption)this.Options[AlignmentIndexID]).Value; }
            set { ((IntOption)this.Options[AlignmentIndexID]).Value = value; }
        }

        protected Renlerix.Utility.Options.ByteArrayOption ThumbnailOption
        {
            get 
            {
                // Creates the thumbnail option from its registered prototype on first access; a
                // stored ByteArrayOption is returned as is, a DefaultOption wrapper is unwrapped
                // through ReturnOption, and any other option type throws.
                if (this.Options[Renlerix.Asset.BasePlayableItem.ThumbnailGuid] == null)
                    this.Options.AddOption(Renlerix.Utility.Options.KnownOptions.CreateOption(Renlerix.Asset.BasePlayableItem.ThumbnailGuid));

                if (this.Options[Renlerix.Asset.BasePlayableItem.ThumbnailGuid] is Renlerix.Utility.Options.ByteArrayOption)
                    return (this.Options[Renlerix.Asset.BasePlayableItem.ThumbnailGuid] as Renlerix.Utility.Options.ByteArrayOption);
                else
                    if (this.Options[Renlerix.Asset.BasePlayableItem.ThumbnailGuid] is Renlerix.Utility.Options.DefaultOption)
                        return (this.Options[Renlerix.Asset.BasePlayableItem.ThumbnailGuid] as Renlerix.Utility.Options.DefaultOption).ReturnOption as Renlerix.Utility.Options.ByteArrayOption;
                    else
                        throw new Exception("invalid thumbnail option");
            }
        }

        #region Public properties

        public override string ID
        {
            get { return this.mID; }
        }

        /// <summary>
        /// The thumbnail of the item that represents the
        /// appearance of its content (or an icon for the item if 
        /// the thumbnail doesn't exist)
        /// </summary>
        public byte[] ThumbnailBytes
        {
            get
            {
                // Returns the stored array itself, not a copy.
                return this.ThumbnailOption.Value;
            }
            set
            {
                // Stores a copy of the array, so later changes to the caller's bytes do not alter
                // the thumbnail; null clears it.
                if (value != null)
                    this.ThumbnailOption.Value = (value.Clone() as byte[]);
                else
                    this.ThumbnailOption.Value = null;
            }
        }

		/// <summary>
		/// The target that is responsible for performing the
		/// exit action, through which it may be played out.
		/// </summary>
		public PlaylistTarget Target
		{
			get
			{
				return this.mTarget;
			}
		}

		/// <summary>
		/// Provides a collection of triggers that may cause this item
		/// to execute its exit action (TakeOut).
		/// </summary>
        public IList Triggers
		{
			get
			{
				// Builds a new array on every call, so callers can enumerate or change it without
				// touching the trigger table itself.
				PlaylistTrigger[] items = new PlaylistTrigger[this.mTriggers.Count];
				this.mTriggers.Values.CopyTo(items, 0);
				return items;
			}
		}

		/// <summary>
		/// Is this item enabled for playing. 
		/// </summary>
		public bool Enabled
		{
            // An item without a target reads as disabled even when mEnabled is true; the setter
            // stores the flag unchanged.
            get { return this.Target != null && this.mEnabled; }
			set { this.mEnabled = value; }
		}

		/// <summary>
		/// Represents if this item is available for playing.
		/// </summary>
		public bool Available
		{
			get { return this.mAvailable; }
			set { this.mAvailable = value; }
		}

		#endregion
		#region Target/Triggers Methods
		
		/// <summary>
		/// Set the target responsible for performing the exit
		/// action.
		/// </summary>
		/// <param name="theTarget">Target Definition</param>
		protected virtual void SetTarget(PlaylistTarget theTarget)
		{
			// Clones the given target so the item owns its copy; a null argument throws on the
			// Clone call.
			this.mTarget = theTarget.Clone() as PlaylistTarget;
		}

		/// <summary>
		/// Change the target being used.  Will copy the options
		/// that are not used by the taget
		/// </summary>
		/// <param name="theTarget">target to change to</param>
		public void ChangeTarget(TargetDefiner theTarget)
		{
			// Keeps the old target so its transition and options can move to the new one; on the
			// first call oldTarget is null and the new target keeps its own defaults.
			PlaylistTarget oldTarget = this.Target;
			this.SetTarget(new PlaylistTarget(theTarget));
			if (oldTarget != null)
			{
				// The transition is taken over first, the old option collection is then added to
				// it, and only the old target-only options are applied to the new target itself.
				this.Target.Transition = oldTarget.Transition;
				this.Target.Transition.AddOptions(oldTarget.OptionCollection);
                this.Target.UpdateOptions(oldTarget.TargetOptionsOnly);
			}
		}

		/// <summary>
		/// Adds triggers that may cause this item to execute its
		/// exit action (TakeOut). 
		/// </summary>
		/// <param name="theTrigger">Trigger Definition</param>
		public void AddTrigger(TriggerDefiner theTrigger)
		{
			// Locks on the item for the whole store, remove and record sequence, so concurrent
			// calls do not interleave.
			lock (this)
			{
				// Storing by ID replaces an existing trigger of the same kind. Example: a new item
				// holds only the immediate trigger; adding the wait trigger stores it and removes
				// immediate, leaving one trigger, and adding immediate again removes wait. Any
				// other non-immediate trigger also removes immediate but leaves the wait trigger
				// in place.
				this.mTriggers[theTrigger.ID] = new PlaylistTrigger(theTrigger);
                // handle removing other triggers if this one should be the only one
                if (theTrigger.ID == ImmediateTriggerUUID)
                    // if immediate, remove the manual trigger
                    this.mTriggers.Remove(ManualTriggerID);
                else
                    // if not immediate, remove immediate trigger 
                    this.mTriggers.Remove(ImmediateTriggerUUID);

                // put the trigger in the options table so it is preserved
                StringOption triggerType = new StringOption();
                // Records the trigger name under the fixed TriggerOptionID so it is kept with the
                // item's options.
                triggerType.OptionId = new Guid(BasePlaylistItem.TriggerOptionID);
                triggerType.Name = "Trigger";
                triggerType.Description = "Event that causes playlist item take";
                triggerType.Value = theTrigger.Name; ;
                this.Options.AddOption(triggerType);
                
			}
		}

		#endregion
		#region Serialization/Copying Methods

        /// <summary>
		/// Constructor used for serialization.
		/// </summary>
		/// <param name="info">Serialization Info</param>
		/// <param name="context">Streaming Context</param>
		protected BasePlaylistItem(
			SerializationInfo info,
			StreamingContext context) :
			base(info, context)
		{
            try
            {
                // The trigger table starts empty: GetObjectData writes neither triggers nor the
                // target, so a deserialized item has no triggers and no target, and Enabled reads
                // false until a target is set.
                this.mTriggers = Hashtable.Synchronized(new Hashtable());
            }
            catch (Exception e)
            {
                Renlerix.Isq.Utilities.Logging.MasterLogger.Instance.LogException(e);
                this.mTriggers = Hashtable.Synchronized(new Hashtable());
            }

            // Reads the same keys that GetObjectData writes, after the base class has restored its
            // own data.
            this.mID = info.GetString(BasePlaylistItem.IDNAME);

			this.mEnabled = info.GetBoolean(EnabledName);

			this.mAvailable = info.GetBoolean(AvailableName);

			this.mNeedsUpdate = info.GetBoolean(NeedsUpdateString);

            this.MasterPlaylistPosition = info.GetInt32(BasePlaylistItem.MPPositionString);

            this.BaseObjectName = info.GetString(BaseItemNameString);

            this.StoryId = info.GetString(StoryIdString);

            this.ItemClass = info.GetString(ItemClassString);

            this.DeviceName = info.GetString(DeviceNameString);

            this.PhysicalChannel = info.GetInt32(PhysicalChannelString);
		}
		
		/// <summary>
		/// Implementation of ISerializable for custom serialization.
		/// </summary>
		/// <param name="info">Serialization Info</param>
		/// <param name="context">Streaming Context</param>
		public override void GetObjectData(
			SerializationInfo info,
			StreamingContext context) 
		{
			// Base data is written first, then this class's fields, under the keys the
			// serialization constructor reads.
			base.GetObjectData(info, context);

			info.AddValue(BasePlaylistItem.IDNAME, this.mID);

			info.AddValue(EnabledName, this.mEnabled);

			// These properties return their backing fields unchanged, so writing through them
			// matches what the constructor reads back.
			info.AddValue(AvailableName, this.Available);
	
            info.AddValue(BasePlaylistItem.NeedsUpdateString, this.NeedsUpdate);

            info.AddValue(BasePlaylistItem.MPPositionString, this.MasterPlaylistPosition);

            info.AddValue(BaseItemNameString, this.BaseObjectName);

            info.AddValue(StoryIdString, this.StoryId);

            info.AddValue(ItemClassString, this.ItemClass);

            info.AddValue(DeviceNameString,this.DeviceName);

            info.AddValue(PhysicalChannelString, this.PhysicalChannel);
		}


		/// <summary>
		/// Creates a copy of the object implementing this interface. 
		/// Allow to pass in and return a copy.
		/// </summary>
		/// <param name="theCopy">Empty object of type IDefiner</param>
		/// <returns>Copied object in theCopy</returns>
		protected override IDefiner CreateCopy(IDefiner theCopy)
		{
			// The base builds the copy; the extra state below is applied only when that copy is a
			// BasePlaylistItem.
			theCopy = base.CreateCopy(theCopy);
			
			BasePlaylistItem item = theCopy as BasePlaylistItem;
			if (item == null)
				return theCopy;
			if (this.Target != null)
				item.SetTarget(this.Target);
			// Re-added through AddTrigger, so the copy gets the same exclusivity rules and trigger
			// option.
			foreach (PlaylistTrigger theTrigger in this.Triggers)
				item.AddTrigger(theTrigger.TriggerDefiner);

			// Because Enabled reads false without a target, copying an item that has no target
			// clears the copy's enabled flag.
			item.Enabled = this.Enabled;
			item.Available = this.Available;
			// Reading ThumbnailBytes may create the thumbnail option on this item if it was
			// missing, and the setter clones the bytes into the copy.
			item.ThumbnailBytes = this.ThumbnailBytes;

			return item;
		}

		#endregion

        #region IPlaylistItem Members

        // Used by the playlist -- when this item changes, will need to do an update query
        public bool NeedsUpdate
        {
            get { return this.mNeedsUpdate; }
            set { this.mNeedsUpdate = value; }
        }

        public string BaseObjectName
        {
            get
            {
                return m_BaseObjectName;
            }
            set
            {
                m_BaseObjectName = value;
            }
        }

        public void ReplaceOptionCollection(OptionCollection optionCollection)
        {
            // Merges into the existing options rather than swapping in the given collection
            // object.
            this.Options.Merge(optionCollection);
        }

        #endregion

        #region IAddable Members

        public void Add(object e)
        {
        }

        #endregion

        #region IPlaylistItem Members


        /// <summary>
        /// Explicit interface members forward to the class's own OptionCollection and UpdateOption.
        /// </summary>
        OptionCollection IPlaylistItem.OptionCollection
        {
            get { return this.OptionCollection; }
        }

        void IPlaylistItem.UpdateOption(IOption option)
        {
            this.UpdateOption(option);
            return;
        }

        #endregion
    }
}
