using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Renlerix.Command;
using Renlerix.Communications;
using Renlerix.Utility.Options;

namespace Renlerix.Playlist
{
	/// <summary>
	/// Triggers are used to determine when to launch an object from a playlist.
	/// </summary>
	[Serializable]
	public class PlaylistTrigger : ISerializable, ICloneable
	{
		#region Member data

		private const string OptionName = "options";
		private const string TriggerName = "Trigger";

		private OptionCollection mOptions;
		private TriggerDefiner mTrigger;

		#endregion
		#region Construction

		///<summary>Create a new PlaylistTrigger from an existing one, cloning the trigger definer contained
		///within</summary>
		public PlaylistTrigger( PlaylistTrigger theTrigger )
		{
			// Copy constructor. The options are copied, not shared, and the definer is cloned, so
			// the new trigger is independent of the source.
			if ( theTrigger == null )
			{
				throw new Exception( "Trigger may not be null" );
			}

			mOptions = new OptionCollection();
			mOptions.AddOptions( theTrigger.OptionCollection, false );
			mTrigger = theTrigger.TriggerDefiner.Clone() as TriggerDefiner;
		}

		/// <summary>Create a new PlaylistTrigger from an existing TriggerDefiner, loading the default options
		/// contained within</summary>
		public PlaylistTrigger( TriggerDefiner theTrigger )
		{
			if ( theTrigger == null )
			{
				throw new Exception( "Playlist Trigger must not be null" );
			}
			mTrigger = theTrigger;
			mOptions = new OptionCollection();
			// The default options are copied into a new collection, so later UpdateOption calls
			// never change the definer's defaults.
			mOptions.AddOptions( theTrigger.DefaultOptions, true );
		}

		#endregion
		#region Properties

		/// <summary>An OptionCollection containing the available options to this trigger</summary>
		public OptionCollection OptionCollection
		{
			// Returns a clone, so changes by callers are not kept. Use UpdateOption to change a
			// value.
			get
			{
				return mOptions.Clone();
			}
		}

		protected OptionCollection Options
		{
			get
			{
				return mOptions;
			}
		}

		public TriggerDefiner TriggerDefiner
		{
			get
			{
				return mTrigger;
			}
		}

		#endregion
		#region Methods

		/// <summary>
		/// Replaces or adds by OptionId. Null is ignored.
		/// </summary>
		public void UpdateOption( IOption theOption )
		{
			if ( theOption != null )
			{
				Options[ theOption.OptionId ] = theOption;
			}
		}
		#endregion
		#region Serialization

		protected PlaylistTrigger( SerializationInfo info, StreamingContext context )
		{
			mOptions = info.GetValue( OptionName, typeof( OptionCollection ) ) as OptionCollection;
			mTrigger = info.GetValue( TriggerName, typeof( TriggerDefiner ) ) as TriggerDefiner;
		}

		/// <summary>For custom serialization, defined by ISerializable.</summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( TriggerName, TriggerDefiner );
			info.AddValue( OptionName, Options );
		}

		#endregion
		#region ICloneable Members

		public object Clone()
		{
			return new PlaylistTrigger( this );
		}

		#endregion
		#region Overrides

		/// <summary>
		/// Throws if the trigger was deserialized without a definer.
		/// </summary>
		public override string ToString()
		{
			return mTrigger.Name;
		}

		#endregion
	}
}
