/*
 * Registers two option prototypes with KnownOptions in the static constructor: a byte-array
 * thumbnail and a string filename, each keyed by a fixed Guid. Later KnownOptions.CreateOption
 * calls with those Guids can then build them. Each instance keeps the media type collection it was
 * given and adds a thumbnail option to its Options when constructed. ThumbnailBytes reads and
 * writes that option through ThumbnailOption, which re-adds the option whenever it is missing.
 * Serialization is left entirely to the base class.
 */
using System;
using System.Runtime.Serialization;
using Renlerix.Utility.Options;

namespace Renlerix.Asset
{
	[Serializable]
    public class BasePlayableItem : BaseObjectDefinerWithOptions , IPlayableItem
    {
        public const string LengthID = "3E1DD83E-9CB0-419d-A46C-4CDDB1818058";

        protected const string ThumbnailBytesName = "thumb";

        /// <summary>
        /// These Guids key both the prototypes registered below and the entries looked up in
        /// this.Options, so they must match exactly.
        /// </summary>
        public static readonly Guid ThumbnailGuid = new Guid(0xb7088929, 0xc67a, 0x4b75, 0x8b, 0x53, 0x17, 0xd4, 0x2f, 0x0d, 0xd8, 0x31);
        public static readonly Guid FilenameGuid = new Guid(0x9170b2fc, 0xa901, 0x44db, 0xa4, 0xe2, 0x76, 0x94, 0xe3, 0x71, 0xad, 0xc4);

        /// <summary>
        /// Defines various AssetOptions
        /// </summary>
        static BasePlayableItem()
        {
            {
				ByteArrayOption opt = new ByteArrayOption();
				opt.OptionId = BasePlayableItem.ThumbnailGuid;
				opt.Name = "Thumbnail";
				opt.Description = "Image representation of asset";

				opt.ColumnData.SetColumnTableInfo(OptionTableType.ContentTable, true, false);
				opt.ColumnData.SetColumnTableInfo(OptionTableType.AssetCriteria, true, true);

				// Registration happens once per type, and the static constructor runs before any
				// instance constructor can call CreateOption with these Guids.
				Renlerix.Utility.Options.KnownOptions.RegisterOptionPrototype(opt);
            }

            {
				StringOption opt = new StringOption();
				opt.OptionId = BasePlayableItem.FilenameGuid;
				opt.Name = "Filename";
				opt.Description = "Filename of asset";

				opt.ColumnData.TableEdit = false;

				opt.ColumnData.SetColumnTableInfo(OptionTableType.ContentTable, false, false);

				opt.ColumnData.SetColumnTableInfo(OptionTableType.ContentCriteria, true, true);
				opt.ColumnData.SetColumnTableInfo(OptionTableType.AssetCriteria, true, true);

				Renlerix.Utility.Options.KnownOptions.RegisterOptionPrototype(opt);
            }
        }

        public BasePlayableItem(string id, MediaTypeCollection mediaTypes) : base(id, BaseServiceDefiner.DefaultServiceDefiner)
        {
            this.mMediaTypes = mediaTypes;

            // Adds the thumbnail entry at construction, so ThumbnailOption normally finds it
            // without re-adding it.
            this.Options.AddOption(KnownOptions.CreateOption(ThumbnailGuid));
        }

		protected ByteArrayOption ThumbnailOption
		{
			get 
			{
				// Re-adds the option if the entry is absent, so the getter does not return null
				// for a missing entry; the as-cast still yields null if the entry holds another
				// option type.
				if(this.Options[ThumbnailGuid]==null)
				{
					this.Options.AddOption(KnownOptions.CreateOption(ThumbnailGuid));
				}

				return this.Options[ThumbnailGuid] as ByteArrayOption;
			}
		}

        /// <summary>
        /// The Thumbnail image bytes
        /// </summary>
        public byte[] ThumbnailBytes
        {
            get { return this.ThumbnailOption.Value; }
            set 
            {
                if(value!=null)
                {
                    // Stores a copy, so later edits to the caller's array do not change the stored
                    // thumbnail.
                    this.ThumbnailOption.Value = value.Clone() as byte[];
                }
                else
                {
                    this.ThumbnailOption.Value = null;
                }
            }
        }

        #region IPlayableItem Members

        public MediaTypeCollection MediaTypes
        {
            get { return this.mMediaTypes; }
        }
        /// <summary>
        /// Set only by the public constructor; the deserialization constructor leaves it null.
        /// </summary>
        private MediaTypeCollection mMediaTypes=null;

        #endregion

        /// <summary>
        /// Deserialization constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected BasePlayableItem(SerializationInfo info, StreamingContext context) : base(info, context)
        {}

        #region ISerializable Members

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData (info, context);
        }
        #endregion

		#region IPlayableItem Members


		/// <summary>
		/// The explicit implementation makes this property reachable only through an IPlayableItem
		/// reference, returning the base class's collection.
		/// </summary>
		OptionCollection Renlerix.Asset.IPlayableItem.OptionCollection
		{
			get { return base.OptionCollection; }
		}

		#endregion

	}
}
