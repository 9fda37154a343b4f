/*
 * Defines two playlist item types. SimplePlaylistItem holds an item ID, message number, channel,
 * name and description, and writes and reads those five values under fixed SerializationInfo keys;
 * several of its other members return fixed values and ignore assignment. PlaylistMediaItem builds
 * on BasePlaylistItem around an IPlayableItem. Its constructor copies the playable item's
 * thumbnail and options, and also stores that item's whole option collection as one option under a
 * fixed ID. Its serialization adds the playable item after the base data, while the transition
 * type is left out and must be set again through its setter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Renlerix.Asset;
using Renlerix.Debug;
using Renlerix.Target;
using Renlerix.Utility;
using Renlerix.Utility.Extensions;
using Renlerix.Utility.Options;

namespace Renlerix.Playlist
{
	/// <summary>
	/// Serializable combined with ISerializable makes formatters call GetObjectData to write and
	/// the protected SerializationInfo constructor to read, so the key constants below must match
	/// on both sides.
	/// </summary>
	[Serializable]
	public class SimplePlaylistItem : IPlaylistItem, ISerializable
	{
		/// <summary>
		/// Name and Description are not assigned here and keep their field initializer values.
		/// </summary>
		public SimplePlaylistItem( string itemId, string msgNumber, int channel )
		{
			mMessageNumber = msgNumber;
			mChannel = channel;
			mItemId = itemId;
		}

		public int PhysicalChannel
		{
			get
			{
				return mChannel;
			}
			set
			{
				mChannel = value;
			}
		}

		public string MessageNumber
		{
			get
			{
				return mMessageNumber;
			}
			set
			{
				mMessageNumber = value;
			}
		}

		#region Serialization

		/// <summary>
		/// These key names tie GetObjectData to the serialization constructor, so renaming one
		/// means stored data can no longer be read back under that key.
		/// </summary>
		public const string IDString = "IDString";
		public const string NameString = "NameString";
		public const string DescString = "DescString";
		public const string MessageNumberString = "MessageNumberString";
		public const string ChannelString = "ChannelString";

		/// <summary>
		/// ID has no setter, so the item ID is written straight into mItemId while the other values
		/// go through their property setters; a missing key makes the SerializationInfo getters
		/// throw SerializationException.
		/// </summary>
		protected SimplePlaylistItem( SerializationInfo info, StreamingContext context )
		{
			mItemId = info.GetString( IDString );
			Name = info.GetString( NameString );
			Description = info.GetString( DescString );
			MessageNumber = info.GetString( MessageNumberString );
			PhysicalChannel = info.GetInt32( ChannelString );
		}

		/// <summary>
		/// Writes exactly the five keys the serialization constructor reads, with the channel
		/// stored as an int to match GetInt32.
		/// </summary>
		public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( IDString, ID );
			info.AddValue( NameString, Name );
			info.AddValue( DescString, Description );
			info.AddValue( MessageNumberString, MessageNumber );
			info.AddValue( ChannelString, PhysicalChannel );
		}

		#endregion
		#region IPlaylistItem Members

		public PlaylistTarget Target
		{
			get
			{
				throw new Exception( "The method or operation is not implemented." );
			}
		}

		public IList Triggers
		{
			get
			{
				throw new Exception( "The method or operation is not implemented." );
			}

		}

		public bool Enabled
		{
			get
			{
				throw new Exception( "The method or operation is not implemented." );
			}
			set
			{
				throw new Exception( "The method or operation is not implemented." );
			}
		}

		public bool Available
		{
			get
			{
				throw new Exception( "The method or operation is not implemented." );
			}
			set
			{
				throw new Exception( "The method or operation is not implemented." );
			}
		}

		public byte[] ThumbnailBytes
		{
			get
			{
				throw new Exception( "The method or operation is not implemented." );
			}
			set
			{
				throw new Exception( "The method or operation is not implemented." );
			}
		}

		public int AlignmentIndex
		{
			get
			{
				throw new Exception( "The method or operation is not implemented." );
			}
			set
			{
				throw new Exception( "The method or operation is not implemented." );
			}

		}

		/// <summary>
		/// Always reads -1, whatever is assigned.
		/// </summary>
		public int MasterPlaylistPosition
		{
			get
			{
				return -1;
			}
			set
			{
			}
		}

		/// <summary>
		/// This and the StoryId, DeviceName and ItemClass properties below return an empty string
		/// and drop any assigned value.
		/// </summary>
		public string BaseObjectName
		{
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}

		public string StoryId
		{
            get
            {
                return "";
            }
            set
            {
            }
		}

		public string DeviceName
		{
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}

		public string ItemClass
		{
			get
			{
				return string.Empty;
			}
			set
			{
			}
		}

		public void ChangeTarget( TargetDefiner theTarget )
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		public void AddTrigger( TriggerDefiner theTrigger )
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		public OptionCollection OptionCollection
		{
			get
			{
				throw new Exception( "The method or operation is not implemented." );
			}
		}

		public bool NeedsUpdate
		{
			get
			{
				throw new Exception( "The method or operation is not implemented." );
			}
			set
			{
				throw new Exception( "The method or operation is not implemented." );
			}

		}

		public void UpdateOption( IOption theOption )
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		public bool HasImmediateTrigger
		{
			get
			{
				throw new Exception( "The method or operation is not implemented." );
			}
		}

		public TakeStage LoadTakeStage
		{
			get
			{
				throw new Exception( "The method or operation is not implemented." );
			}
		}

		public IServiceDefiner ServiceDefiner
		{
			get
			{
				throw new Exception( "The method or operation is not implemented." );
			}
		}

		#endregion
		#region IDefiner Members

		public string Description
		{
			get
			{
				return mDesc;
			}
			set
			{
				mDesc = value;
			}
		}

		public string Name
		{
			get
			{
				return mName;
			}
			set
			{
				mName = value;
			}
		}

		/// <summary>
		/// Read-only, because mItemId is assigned only in the constructors.
		/// </summary>
		public string ID
		{
			get
			{
				return mItemId;
			}
		}

		#endregion
		#region IDefinerCloneable Members

		public object Clone()
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		#endregion
		private string mName = "";
		private string mDesc = "";
		private string mItemId;
		private string mMessageNumber;
		private int mChannel;

		#region IPlaylistItem Members


		public void ReplaceOptionCollection(OptionCollection optionCollection)
		{
			throw new Exception("The method or operation is not implemented.");
		}

        /// <summary>
        /// A stored flag that is false until set.
        /// </summary>
        public bool RetainedItem
        {
            get
            {
                return mRetainedItem;
            }
            set
            {
                mRetainedItem = value;
            }
        }

        private bool mRetainedItem = false;
		#endregion
	}

	/// <summary>
	/// A PlaylistItem is an element in a Playlist and it carries an IPlayableItem, which contains the media to be played.
	/// </summary>
	[Serializable]
	[XmlInclude( typeof( Renlerix.Lyric.Playlist.LyricPlaylistItem ) )]
	public class PlaylistMediaItem : BasePlaylistItem, IPlaylistMediaItem
	{
		#region Member data

		/// <summary>
		/// Fixed option ID under which the constructor stores the playable item's whole option
		/// collection.
		/// </summary>
		public const string PlayableItemOptionID = "8B3064B4-6950-4215-9F30-3E335E0D6A74";
		/// <summary>
		/// Key for the playable item in SerializationInfo, shared by GetObjectData and the
		/// serialization constructor.
		/// </summary>
		private const string PlayableItemName = "playableitem";

		protected IPlayableItem mPlayableItem;

		/// <summary>
		/// The transition type is not serialized. After deserialization it stays null until it is
		/// set, and SerializeTransitionType then returns null.
		/// </summary>
		[NonSerialized]
		protected ITransitionType mTransitionType;

		#endregion
		#region Construction

		/// <summary>Serialization required, but not generally useful by consumers.</summary>
		public PlaylistMediaItem()
			: base()
		{
		}

		/// <summary>Create a new playlist item, generating a new guid as needed.</summary>
		public PlaylistMediaItem( IPlayableItem theItem )
			: this( theItem, Guid.NewGuid().ToString() )
		{
			// This runs after the two-argument constructor, so only items built through this
			// overload start with a no-transition instance; the ID overload leaves TransitionType
			// null.
			TransitionType = Renlerix.Target.TransitionType.CreateNoTransitionInstance();
		}

		/// <summary>Create a new playlist item, using theID as the item's id</summary>
		public PlaylistMediaItem( IPlayableItem theItem, string id )
			: base( id )
		{
			//Grab a reference to the underlying Playable Item
			mPlayableItem = theItem;
			// theItem is used at once, so a null playable item throws NullReferenceException here.
			ThumbnailBytes = mPlayableItem.ThumbnailBytes;

			//Add Options
			AddOptions( mPlayableItem.OptionCollection, true );

			// Besides the individual options added above, the playable item's whole option
			// collection is also kept as a single option named Playable Item.
			OptionCollectionOption oco = new OptionCollectionOption();
			oco.OptionId = new Guid( PlayableItemOptionID );
			oco.Name = "Playable Item";
			oco.Description = "Playable Item details";
			oco.Value = theItem.OptionCollection;

			UpdateOption( oco );
			SerializeOptions = false;
		}
		#endregion
		#region Properties

		/// <summary>Returns a reference to the source IPlayableItem represened by this PlaylistItem.</summary>
		public IPlayableItem PlayableItem
		{
			get
			{
				return mPlayableItem;
			}
		}

		/// <summary>
		/// The transition type of this playlist item as text.
		/// </summary>
		public string SerializeTransitionType
		{
			// Reading this returns null while TransitionType is null. The setter ignores input, so the
			// value only goes out, for XML.
			get
			{
				return TransitionType == null ? null : TransitionType.ToString();
			}
			set
			{
			}
		}

		public ITransitionType TransitionType
		{
			get { return mTransitionType; }
			set { mTransitionType = value; }
		}
		#endregion
		#region BasePlaylistItemDefinerElement implementation

		/// <summary>
		/// The copy is rebuilt through the ID constructor, so it keeps this ID and takes its
		/// thumbnail and options again from the same playable item. TransitionType is then assigned
		/// from this item, because that constructor leaves it null.
		/// </summary>
		protected override IDefiner CreateNew()
		{
			PlaylistMediaItem copy = new PlaylistMediaItem( PlayableItem, ID );
			copy.TransitionType = TransitionType;
			return copy;
		}

		protected override IDefiner CreateCopy( IDefiner theCopy )
		{
			return base.CreateCopy( theCopy );
		}

		protected override void UpdateProperties()
		{
		}

		#endregion
		#region Serialization

		/// <summary>
		/// Base fields are restored first; the as-cast leaves mPlayableItem null if the stored
		/// value is not an IPlayableItem.
		/// </summary>
		protected PlaylistMediaItem( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
			mPlayableItem = info.GetValue( PlayableItemName, typeof( IPlayableItem ) ) as IPlayableItem;
		}

		/// <summary>
		/// Adds the playable item under the same key the serialization constructor reads.
		/// </summary>
		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );
			info.AddValue( PlayableItemName, mPlayableItem );
		}

		#endregion
		/// <summary> Not yet implemented, this is proposed</summary>
		public void Add( object o )
		{

		}

		#region IPlaylistItem Members

		/// <summary>
		/// Explicit implementation, so callers going through IPlaylistItem get the base class
		/// OptionCollection.
		/// </summary>
		OptionCollection IPlaylistItem.OptionCollection
		{
			get
			{
				return base.OptionCollection;
			}
		}
		#endregion
	}
}
