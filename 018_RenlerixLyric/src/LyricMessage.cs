/*
 * Defines a playable media item for lyric messages. The static constructor runs once before first
 * use. It builds the shared media type collection, which holds one type with the "lyr" extension,
 * and it registers read-only Length and Has Clip option prototypes. Each instance creates its
 * filename, thumbnail, length and clip options from the registered prototypes, and the typed
 * properties read and write those options. Copying and serialization defer to the base class.
 */
using System;
using System.Runtime.Serialization;
using Renlerix.Asset;
using Renlerix.Utility.Options;

namespace Renlerix.Lyric
{	
	[Serializable]
	public class LyricMessage : BasePlayableItem
	{
		public const string LyricMessageMediaID = "F58F6606-3552-479a-9119-A687FCA5383C";
		
		//Options
		public const string MessageIDOptionID = "A64CD140-32D0-4961-A06B-3E9090D034FE";
		public const string HasClipOptionID = "8DB3B5AF-9ECC-49c6-963F-01F18697CC32";
		
		/// <summary>
		/// Shared by all instances; it is filled in the static constructor and passed to the base
		/// constructor through MessageMediaTypes.
		/// </summary>
		private static MediaTypeCollection mLyricMessageMediaTypes;


		static LyricMessage()
		{
			MediaType lyricMessageMediaType = new MediaType(LyricMessageMediaID, "Lyric Message", true);
			lyricMessageMediaType.FileExtensions = new string[] { "lyr"};
			
			mLyricMessageMediaTypes = new MediaTypeCollection();
			mLyricMessageMediaTypes.AddType(lyricMessageMediaType);
		
			// The prototype defaults to -1 and is shown, read-only, in all four option table
			// views.
			IntOption lengthOption = new IntOption();
			lengthOption.OptionId = new Guid(BasePlayableItem.LengthID);
			lengthOption.Value = -1;
			lengthOption.Name = "Length";
			lengthOption.Description = "Length of Message";
			lengthOption.ReadOnly = true;
			lengthOption.SetColumnTableInfo(OptionTableType.Media, true, false);
			lengthOption.SetColumnTableInfo(OptionTableType.Play, true, false);
			lengthOption.SetColumnTableInfo(OptionTableType.Playlist, true, false);
			lengthOption.SetColumnTableInfo(OptionTableType.Spot, true, false);
			KnownOptions.RegisterOptionPrototype(lengthOption);
			
			BoolOption hasClipOption = new BoolOption(new Guid(HasClipOptionID), "Has Clip", "Indicates the message contains a clip");
			hasClipOption.Value = false;
			hasClipOption.ReadOnly = true;
			hasClipOption.SetColumnTableInfo(OptionTableType.Media, true, false);
			hasClipOption.SetColumnTableInfo(OptionTableType.Play, true, false);
			hasClipOption.SetColumnTableInfo(OptionTableType.Playlist, true, false);
			hasClipOption.SetColumnTableInfo(OptionTableType.Spot, true, false);
			KnownOptions.RegisterOptionPrototype(hasClipOption);
		}

		public LyricMessage(string ID) : base(ID, MessageMediaTypes)
		{
			// The properties below index Options by these IDs, so these calls give them entries to
			// read and write.
			UpdateOption(KnownOptions.CreateOption(BasePlayableItem.FilenameGuid));
			UpdateOption(KnownOptions.CreateOption(BasePlayableItem.ThumbnailGuid));
			UpdateOption(KnownOptions.CreateOption(BasePlayableItem.LengthID));
			UpdateOption(KnownOptions.CreateOption(HasClipOptionID));
		}

		/// <summary>
		/// Indicates whether the message contains a single clip with 
		/// no surrounding text
		/// </summary>
		public bool HasClip
		{
			// Unboxing cast: the stored value must be a bool, or an InvalidCastException is
			// thrown.
			get { return (bool)(Options[HasClipOptionID].OptionValue); }
			set { Options[HasClipOptionID].OptionValue = value; }
		}
	
		public string Filename
		{
			// "as" yields null instead of throwing when the stored value is not a string.
			get { return Options[BasePlayableItem.FilenameGuid].OptionValue as String; }
			set { Options[BasePlayableItem.FilenameGuid].OptionValue = value; }
		}
		
		public int Length
		{
			// The stored value must be a boxed int; the prototype default is -1.
			get { return (int)Options[BasePlayableItem.LengthID].OptionValue; }
			set { Options[BasePlayableItem.LengthID].OptionValue = value; }
		}

		public static MediaTypeCollection MessageMediaTypes
		{
			get { return mLyricMessageMediaTypes; }
		}

		protected override IDefiner CreateCopy(IDefiner theCopy)
		{
			return base.CreateCopy(theCopy);
		}

		protected override IDefiner CreateNew()
		{
			// The new instance reuses this item's ID.
			return new LyricMessage(ID);
		}

		//Serialization methods
		protected LyricMessage(SerializationInfo info, StreamingContext context)
			:base(info, context )
		{ 
			
		}

		/// <summary>
		/// There is no extra state to add, so everything is serialized by the base class.
		/// </summary>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
		}

	}//End LyricMessage
}//End NameSpace
