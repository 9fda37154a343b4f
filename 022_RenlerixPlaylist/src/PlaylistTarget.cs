/*
 * Binds a TargetDefiner to its own option collection and a transition. Built from a definer, it
 * starts with that definer's default options and default transition. Built from another
 * PlaylistTarget, it clones the options and definer and reuses the transition instance. The
 * Transition setter turns null into a no-transition instance. Option updates skip any option whose
 * id matches the transition id, so transition settings live in the Transition object and are
 * merged into OptionCollection only when it is read.
 */
using System;
using Renlerix.Utility.Options;
using Renlerix.Asset;
using Renlerix.Target;
using System.Windows.Forms;
using System.Runtime.Serialization;

namespace Renlerix.Playlist
{
	[System.Serializable]
	public class PlaylistTarget : ISerializable, ICloneable
	{
		private const string OptionName = "options";
		private const string TargetName = "target";
		private const string TransitionName = "transition";

		private OptionCollection mOptions = null;
		private TargetDefiner mTarget = null;
		private ITransitionType mTransition = null;

		/// <summary>
		/// Copy constructor: clones the definer and the source's options, and shares the transition
		/// instance.
		/// </summary>
		public PlaylistTarget(PlaylistTarget theTarget)
		{
			if (theTarget == null)
				throw new Exception("Target may not be null");

			mOptions = theTarget.Options.Clone( );
			mTarget = theTarget.TargetDefiner.Clone( ) as TargetDefiner;

			Transition = theTarget.Transition;
		}

		public PlaylistTarget(TargetDefiner theTarget)
		{
			if (theTarget == null)
				throw new Exception("Playlist target must not be null");
			mTarget = theTarget;
			mOptions = new OptionCollection( );

			mOptions.AddOptions(theTarget.DefaultOptions, true);
			
			// A null DefaultTransition becomes the no-transition instance through the setter.
			Transition = theTarget.DefaultTransition;
		}

		/// <summary>
		/// Returns Options.Clone(), not the stored collection.
		/// </summary>
		public OptionCollection TargetOptionsOnly
		{
			get
			{
				return(Options.Clone());
			}
		}

		/// <summary>
		/// Each read builds a fresh collection: cloned target options plus options created from the
		/// current transition, limited by the definer's supported transitions.
		/// </summary>
		public OptionCollection OptionCollection
		{
			get
			{ 
				OptionCollection aCollection = TargetOptionsOnly;
				aCollection.AddOptions(Transition.CreateOptions( false, TargetDefiner.SupportedTransitions), false);
				return(aCollection);
			}
		}
		
		protected OptionCollection Options
		{
			get
			{ 
				return(mOptions);
			}
		}

		public TargetDefiner TargetDefiner
		{
			get
			{
				return(mTarget);
			}
		}

		public ITransitionType Transition
		{
			get
			{
				return ( mTransition );
			}
			set
			{
				// Replacing null means Transition is not null after either public constructor,
				// which lets the OptionCollection getter call it directly.
				if (value != null)
					mTransition = value;
				else
					mTransition = TransitionType.CreateNoTransitionInstance( );
			}
		}

		public void UpdateOption( IOption theOption )
		{
			if (theOption != null)
			{
				// Compares the option id text with the transition id, ignoring case. Matching
				// options are dropped because the transition is set through Transition instead;
				// all others are stored through the Options indexer under their id. A null option
				// is ignored.
				if (!string.Equals(theOption.OptionId.ToString(), TransitionType.TransitionID, StringComparison.OrdinalIgnoreCase))
					Options[theOption.OptionId] = theOption;
			}
		}

		public void UpdateOptions( OptionCollection theOptions )
		{
			// Each option goes through UpdateOption, so transition options are filtered here as
			// well.
			foreach (IOption aOption in theOptions)
				UpdateOption( aOption );
		}

		#region ISerializable Members
		/// <summary>
		/// Fields are set directly, so a null transition read from the data is not replaced by the
		/// no-transition instance.
		/// </summary>
		protected PlaylistTarget(SerializationInfo info, StreamingContext context)
		{
			mOptions		= info.GetValue(OptionName,typeof(OptionCollection)) as OptionCollection;
			mTarget			= info.GetValue(TargetName,typeof(TargetDefiner)) as TargetDefiner;
			mTransition		= info.GetValue(TransitionName,typeof(ITransitionType)) as ITransitionType;
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue(TargetName, this.TargetDefiner);
			info.AddValue(OptionName, Options);
			info.AddValue(TransitionName, Transition);
		}
		#endregion

		#region ICloneable Members
		public object Clone()
		{
			return (new PlaylistTarget( this ));
		}
		#endregion

		/// <summary>
		/// Uses the target definer's Name as the display text.
		/// </summary>
		public override string ToString()
		{
			return (TargetDefiner.Name);
		}
	}
}
