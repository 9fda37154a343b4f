/*
 * Implements transition types as definers whose settings live in an option collection restricted
 * to registered option IDs. The static constructor builds shared duration and direction
 * prototypes, plus a no-transition prototype that CreateNoTransitionInstance clones.
 * CreateNewTransitionType registers each known option and then stores a copy as its current value.
 * UpdateOption drops unregistered IDs, so AddOptions and CreateCopy also depend on registration
 * happening first. CreateOptions assembles a presentable set: the list of transition names, an
 * optional identifier, then this type's current options.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Collections;

using Renlerix.Utility.Options;

namespace Renlerix.Target
{
    /// <summary>
    /// Base Class For Transition Types
    /// </summary>
    [Serializable]
	[ClassInterface (ClassInterfaceType.AutoDual)]
	[GuidAttribute ("7B9CCA14-139D-4a68-AC8E-6E9FADD1EE52")]
	public class TransitionType : Definer, ITransitionType
    {

 		/// <summary>
 		/// Option IDs as GUID strings. TransitionID tags the option built by CreateTypeOption, and
 		/// TransitionDurationID the option that DurationOption looks up.
 		/// </summary>
 		public const string TransitionID = "5FD7635D-60A4-4517-BE5D-D34BC2FA5AA6";
 		public const string TransitionDurationID = "B52E628F-F4BF-467f-9F60-574E8F9101FD";
 		public const string TransitionDirectionID = "202B5682-BA83-4ff6-9CE1-9FBC9A6CA02B";

        /// <summary>
        /// ID of the no-transition type; TargetDefiner uses it as the key of the entry each target
        /// starts with.
        /// </summary>
        public const string NoTransitionID =  "82AE29E4-BB6E-499b-B94F-FE844332631D";

        const string OptionName = "options";
        const string KnownOptionsName = "knownopts";

        /// <summary>
        /// Current option values keyed by option ID; values added at runtime are clones made by
        /// UpdateOption.
        /// </summary>
        OptionCollection mOptions;
		/// <summary>
		/// Maps OptionId to a registered option; UpdateOption checks it to decide which options may
		/// be stored.
		/// </summary>
		Hashtable mKnownOptions; 

        static readonly TransitionType mNoTransitionPrototype;

		public static readonly IntOption DurationPrototype;
		public static readonly StringListOption DirectionProperty;


		/// <summary>
		/// Builds the option prototypes, then the no-transition prototype. The no-transition
		/// prototype is given no known options, so UpdateOption ignores every option passed to it.
		/// </summary>
		static TransitionType()
		{
			DurationPrototype = new IntOption();
		    DurationPrototype.OptionId = new Guid(TransitionDurationID);
		    DurationPrototype.Name = "Duration";
		    DurationPrototype.Description = "Length of Duration in seconds";
		    DurationPrototype.OptionValue = 0;

		    // Choices come from the TransitionDirection enum, with LeftToRight preset.
		    DirectionProperty = new StringListOption(typeof(TransitionDirection));
		    DirectionProperty.OptionId = new Guid(TransitionDirectionID);
		    DirectionProperty.Name = "Direction";
		    DirectionProperty.Description = "The direction of the transition";
			DirectionProperty.ObjectValue = TransitionDirection.LeftToRight;

            mNoTransitionPrototype = TransitionType.CreateNewTransitionType(NoTransitionID, "None", "No transition", null);
		}

        /// <summary>
        /// Produces the no-transition ID, name and description, but with its own empty option
        /// tables rather than as a clone of the prototype.
        /// </summary>
        public TransitionType() : this(TransitionType.NoTransitionID)
        {
            Name = mNoTransitionPrototype.Name;
            Description = mNoTransitionPrototype.Description;
        }

		protected TransitionType(string id) : base(id) 
		{
			mOptions = new OptionCollection();
			mKnownOptions = new Hashtable();
		}

		/// <summary>
		/// A null theKnownOptions yields a type with no known options, like the no-transition
		/// prototype.
		/// </summary>
		static public TransitionType CreateNewTransitionType(string id, string name, string description, OptionCollection theKnownOptions)
		{
			TransitionType result = new TransitionType(id);
			result.Name = name;
			result.Description = description;
			if (theKnownOptions != null)
			{
				foreach (IOption option in theKnownOptions)
				{
					// Registration must come first, because UpdateOption discards an option whose
					// ID is not yet known. Hashtable.Add throws ArgumentException if two options
					// share an OptionId.
					result.AddKnownOption(option);

	                // Defaultable options are stored wrapped in a DefaultOption, the type
	                // DurationOption expects to find.
	                if (option is IDefaultable)
	                    result.UpdateOption ( new DefaultOption(option as IDefaultable));
	                else
					    result.UpdateOption (option);
				}
			}
			
			return result;
		}

        protected void AddKnownOption(IOption theOption)
        {
            mKnownOptions.Add(theOption.OptionId, theOption);

        }

        /// <summary>
        /// Clones the shared prototype instead of returning it.
        /// </summary>
        static public ITransitionType CreateNoTransitionInstance()
        {
            return mNoTransitionPrototype.Clone() as ITransitionType;
        }

        #region CLASS_PROPERTIES


        /// <summary>
        /// Returns a clone rather than the internal collection; stored values are changed through
        /// UpdateOption or AddOptions.
        /// </summary>
        public OptionCollection OptionCollection
        {
            get {
                return this.Options.Clone();
            }
        }

        protected OptionCollection Options
        {
            get {
                return mOptions;
            }
        }

		/// <summary>
		/// Each option goes through UpdateOption, so nulls and unknown IDs are skipped one by one
		/// instead of stopping the batch.
		/// </summary>
		public virtual void AddOptions(OptionCollection theOptions)
		{
		    foreach (IOption option in theOptions)
		    {
                UpdateOption(option);
		    }

		}

		/// <summary>
		/// Stores a clone under the option's ID, replacing any earlier value. Null is ignored and
		/// an unregistered ID is dropped without notice. Exceptions are logged rather than
		/// rethrown.
		/// </summary>
		public void UpdateOption(IOption theOption)
		{
			try {
				if (theOption == null) return;
				if (mKnownOptions.Contains(theOption.OptionId))
                    Options[theOption.OptionId] = theOption.Clone();

			} catch (Exception e) {
				base.Logger.LogException(e);
			}
		}

        /// <summary>
        /// The result holds the name list first, then the identifier if requested, then this type's
        /// current options.
        /// </summary>
        public OptionCollection CreateOptions(bool includeIdentifier, ICollection transitionList)
        {
            OptionCollection options = new OptionCollection();
            options.AddOption( CreateTypeOption(transitionList));
            if (includeIdentifier)
                options.AddOption( CreateIdentifierOption());

            options.AddOptions(this.Options, false);
            return options;
        }


		/// <summary>
		/// Creates the 'Known' Identifier  Option
		/// </summary>
		public IOption CreateIdentifierOption()
		{
			// The identifier option carries this type's ID as its value.
			IOption option = KnownOptions.CreateOption(KnownOptions.IdentifierGuid);
			option.OptionValue = this.ID;
			return option;
		}

        /// <summary>
        /// Names are collected as Hashtable keys, so transitions sharing a name appear once; three
        /// transitions named None, Fade and Fade give two entries. The selected value is this
        /// type's own Name. An element that is not an ITransitionType makes the foreach cast throw
        /// InvalidCastException.
        /// </summary>
        public IOption CreateTypeOption(ICollection transitionCollection)
        {
            Hashtable nameList = new Hashtable();
            foreach(ITransitionType type in transitionCollection)
            {
                nameList[type.Name] = type.Name;
            }
			StringListOption transitionTypeOption = new StringListOption(nameList);
			transitionTypeOption.OptionId = new Guid(TransitionType.TransitionID);
			transitionTypeOption.Name = "Transition";
			transitionTypeOption.Description = "Defines how the target transitions between playlist items";
			transitionTypeOption.SetValue(Name);
			return transitionTypeOption;

        }

		#region COMMON_PROPERTIES

		/// <summary>
		/// Reads and writes the value of DurationOption; the getter casts OptionValue to int.
		/// </summary>
		public int Duration
		{
			get {
				return (int) this.DurationOption.OptionValue;
			} 
			set {
				this.DurationOption.OptionValue = value;
			}
		}

		/// <summary>
		/// Looks up TransitionDurationID and expects a DefaultOption. If none is stored, it returns
		/// a new wrapper around DurationPrototype without adding it to Options.
		/// </summary>
		public DefaultOption DurationOption
		{
			get {
				DefaultOption option = Options[TransitionDurationID] as DefaultOption;
				if (option==null)
					option = new DefaultOption(TransitionType.DurationPrototype);
				return option;
			}
		}

        #endregion

        #endregion


        #region SERIALIZATION_METHODS

        /// <summary>
        /// Reads the same keys that GetObjectData writes.
        /// </summary>
        private TransitionType(SerializationInfo info, StreamingContext context) : base(info, context) 
		{
			mOptions = (info.GetValue(OptionName, typeof(OptionCollection)) as OptionCollection);
			mKnownOptions = info.GetValue(KnownOptionsName, typeof(Hashtable)) as Hashtable;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);  // We need to call the BaesObjectDefiner
			info.AddValue(OptionName, Options);
			info.AddValue (KnownOptionsName, mKnownOptions);

		}

		#endregion


		/// <summary>
		/// Returns an instance with the same ID and empty option tables.
		/// </summary>
		protected override IDefiner  CreateNew() 
		{
			return new TransitionType(this.ID);
		}


		/// <summary>
		/// Known options are copied first because the copy's UpdateOption rejects unregistered IDs.
		/// The copy shares the known option objects, while UpdateOption clones each current value.
		/// If the base copy is not a TransitionType, null is returned.
		/// </summary>
		protected override IDefiner CreateCopy(IDefiner theCopy)
		{
			TransitionType result = base.CreateCopy(theCopy) as TransitionType;
			if (result!=null ) {
				foreach (IOption option in mKnownOptions.Values)
					result.AddKnownOption(option);

				foreach (IOption option in mOptions)
					result.UpdateOption(option);
			}
			return result;
		}
	}
}
