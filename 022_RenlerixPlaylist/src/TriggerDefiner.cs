using System;
using System.Runtime.Serialization;
using Renlerix.Utility.Extensions;
using Renlerix.Utility;
using Renlerix.Utility.Options;

namespace Renlerix.Playlist
{
	/// <summary>
	/// A description of the conditions that must be met before a trigger fires.
	/// Use the static Create*Trigger methods to create prototypes of well-defined triggers.  
	/// Do NOT attempt to call the constructor directly.  If a new well-defined trigger is 
	/// being created, there should be a static prototype that is initialized ONLY in the static constructor 
	/// and then static Create method that takes a clone of the prototype so that references never become crossed.
	/// </summary>
	[Serializable]
	public class TriggerDefiner : BaseObjectDefinerWithOptions
	{
		#region Member data

		/// <summary>
		/// Fixed IDs identify the built-in triggers. Every clone taken from a prototype keeps its
		/// ID, so code can match a trigger kind by ID rather than by reference.
		/// </summary>
		public const string ImmediateTriggerID = "FD0661D5-AA85-470d-AB4D-709C4D1894F0";
		public const string WaitTriggerID = "C77DEA56-F9D5-4baf-9513-DDE0CDB8E66B";
		public const string DelayTriggerID = "B4478B13-81A4-4334-B15A-F03ACFD8C12F";

		private const string DefaultOptionsName = "default";

		/// <summary>
		/// Prototypes are set only in the static constructor and never handed out directly. Callers
		/// always get a clone, so editing one item's trigger cannot change another's.
		/// </summary>
		private static TriggerDefiner mImmediateTriggerPrototype;
		private static TriggerDefiner mWaitTrigger;
		private static TriggerDefiner mDelayTrigger;

		private OptionCollection mDefaultOptions;

		#endregion
		#region Construction

		/// <summary>
		/// The Delay prototype has no Create method here, so the only way to get it is through its
		/// ID.
		/// </summary>
		static TriggerDefiner()
		{
			//-----------------------------------
			//Create Immediate Trigger Definer
			mImmediateTriggerPrototype = new TriggerDefiner( ImmediateTriggerID );
			mImmediateTriggerPrototype.Name = "Immediate";
			mImmediateTriggerPrototype.Description = "Playlist item will play immediately upon activation";

			//-----------------------------------
			// WAIT Item
			mWaitTrigger = new TriggerDefiner( WaitTriggerID );
			mWaitTrigger.Name = "Wait";
			mWaitTrigger.Description = "Playlist item will play upon manual Take command";

			//-----------------------------------
			//Delay Item
			mDelayTrigger = new TriggerDefiner( DelayTriggerID );
			mDelayTrigger.Name = "Delay";
			mDelayTrigger.Description = "Playlist item will play upon manual Take command";
		}

		/// <summary>
		/// Returns a fresh clone on each call. Changing the result never touches the shared
		/// prototype.
		/// </summary>
		public static TriggerDefiner CreateImmediateTrigger()
		{
			return mImmediateTriggerPrototype.Clone() as TriggerDefiner;
		}

		public static TriggerDefiner CreateWaitTrigger()
		{
			return mWaitTrigger.Clone() as TriggerDefiner;
		}

		/// <summary>
		/// Protected so that instances come only from the static prototypes, from cloning through
		/// CreateNew, or from deserialization.
		/// </summary>
		protected TriggerDefiner( string id )
			: base( id, PlaylistUtility.PlaylistServiceDefiner )
		{
			mDefaultOptions = new OptionCollection();
		}

		/// <summary>
		/// Double dispatch: the item decides how to store the trigger. On a SimplePlaylistItem,
		/// AddTrigger always throws.
		/// </summary>
		public void AddToPlaylistItem( IPlaylistItem thePlaylistItem )
		{
			thePlaylistItem.AddTrigger( this );
		}

		#endregion
		#region Serialization

		/// <summary>
		/// The key has to match the one written in GetObjectData, or the default options come back
		/// null.
		/// </summary>
		protected TriggerDefiner( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
			mDefaultOptions = info.GetValue( DefaultOptionsName, typeof( OptionCollection ) ) as OptionCollection;
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
			info.AddValue( DefaultOptionsName, DefaultOptions );
		}

		#endregion
		#region Properties

		/// <summary>
		/// A collection of default options suggested for this playlist trigger.
		/// </summary>
		public OptionCollection DefaultOptions
		{
			get
			{
				return mDefaultOptions;
			}
		}

		#endregion
		#region IDefiner implementation

		/// <summary>
		/// Builds a blank definer with the same ID. CreateCopy then fills in the option values.
		/// </summary>
		protected override IDefiner CreateNew()
		{
			return new TriggerDefiner( ID );
		}
		protected override IDefiner CreateCopy( IDefiner theCopy )
		{
			base.CreateCopy( theCopy );
			TriggerDefiner copy = theCopy as TriggerDefiner;
			if ( copy != null )
			{
				// Copies this definer's OptionCollection into the copy. DefaultOptions is a
				// separate collection and is not copied here.
				copy.AddOptions( OptionCollection, false );
			}
			return theCopy;
		}

		#endregion
	}
}
