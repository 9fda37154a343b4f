using System;
using System.Data.SqlClient;
using SqlDataReader = System.Data.Common.DbDataReader;
using System.Data.SqlTypes;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Utility.Logging;
using Renlerix.Utility;


namespace Renlerix.Solsavel.BackEnd.Database
{
    /// <summary>
    /// Turns rows from a data reader into item objects. It looks up each column's ordinal once per
    /// result shape and caches it in mColumnData, so that filling each row only indexes by ordinal.
    /// Slots 0 to 7 belong to this class, and derived readers use the slots after them.
    /// </summary>
    public class BasicItemReader
    {
        /// <summary>
        /// Slot layout for the base columns: 0 Identifier, 1 Title, 2 Description, 3 Author, 4
        /// DateCreated, 5 DateModified, 6 SystemID, 7 Metadata. Subclasses reuse this array with
        /// their own slots starting at 8, so these positions must not move.
        /// </summary>
        protected ColumnData[] mColumnData;
		protected Logger mLogger = new Logger("Database", "ItemReader");

        /// <summary>
        /// Instances are built through the static CreateReader methods, which resolve the columns
        /// before any Fill call reads mColumnData.
        /// </summary>
        protected BasicItemReader()
        {
        }

        /// <summary>
        /// The reader passed here is only used to resolve column positions. The returned object
        /// should then only fill rows from result sets that have the same columns, because the
        /// cached ordinals are not checked again.
        /// </summary>
        public static BasicItemReader CreateReader(SqlDataReader reader)
        {
            BasicItemReader r = new BasicItemReader();
            r.CreateColumnData(reader);
            return r;
        }

        /// <summary>
        /// Derived overrides allocate their larger array first and then call this method. The
        /// length check below keeps that array instead of shrinking it to 8. Without it, the
        /// derived slot assignments that follow would go out of range.
        /// </summary>
        internal virtual void CreateColumnData(SqlDataReader reader)
        {
            if (mColumnData == null || mColumnData.Length < 8)
                mColumnData = new ColumnData[8];
  
            mColumnData[4] = RepoDBConstants.GetColumnData(reader, "DateCreated");
            mColumnData[5] = RepoDBConstants.GetColumnData(reader, "DateModified");
            mColumnData[0] = RepoDBConstants.GetColumnData(reader, "Identifier");
            mColumnData[1] = RepoDBConstants.GetColumnData(reader, "Title");
            mColumnData[2] = RepoDBConstants.GetColumnData(reader, "Description");
            mColumnData[3] = RepoDBConstants.GetColumnData(reader, "Author");
            mColumnData[6] = RepoDBConstants.GetColumnData(reader, "SystemID");
            mColumnData[7] = RepoDBConstants.GetColumnData(reader, "Metadata");
        }


        /// <summary>
        /// Reads only the base slots, so CreateColumnData must have run. Each typed getter turns a
        /// missing column or a bad value into a default instead of throwing. A row with absent or
        /// NULL columns therefore still yields an item.
        /// </summary>
        public void FillItem(SqlDataReader reader, BasicItem i)
        {
            i.Identifier = GetString(reader, mColumnData[0].Index);
            i.Name = GetString(reader, mColumnData[1].Index);
            i.Description = GetString(reader, mColumnData[2].Index);
            i.UserName = GetString(reader, mColumnData[3].Index);
            i.DateCreated = GetDateTime(reader, mColumnData[4].Index);
            i.DateModified = GetDateTime(reader, mColumnData[5].Index);
            i.SystemID = GetString(reader, mColumnData[6].Index);

            GetString(reader, mColumnData[7].Index);
        }

    #region read methods
		/// <summary>
		/// Unlike the other getters, this has no check for the -1 index. A missing column, a NULL
		/// or a wrong type ends in the catch, where the exception is logged and the current local
		/// time is returned. For example, a NULL DateModified comes back as the moment the row was
		/// read.
		/// </summary>
		public DateTime GetDateTime(SqlDataReader reader, int index)
		{
			try
			{
				return reader.GetDateTime(index);
			}
			catch(Exception ex)
			{
				mLogger.LogException(ex);
				return DateTime.Now;
			}
		}

        /// <summary>
        /// Never returns null. An index of -1 (treated as an absent column), a database NULL, a
        /// value that is not a string, or any exception all produce an empty string. Only the last
        /// of these is logged, and it is logged as a warning.
        /// </summary>
        public string GetString(SqlDataReader reader, int index)
        {
            try
            {
                if (index == -1 )
                    return "";

                if (reader.IsDBNull(index))
                    return "";

                // Checking the boxed value first means a numeric or binary column in this position
                // gives an empty string rather than a cast exception from GetString.
                if (reader[index] is string)
                {
                    return reader.GetString(index);
                }
                else
                {
                    return "";
                }

            }
            catch(Exception ex)
            {
				mLogger.LogWarning(ex.ToString());
                return "";
            }
        }

        /// <summary>
        /// Returns 0 for the -1 index. Any exception from GetInt32, such as one caused by a NULL or
        /// a column of another type, is logged as a warning and also gives 0. The caller cannot
        /// tell a stored 0 from a missing value.
        /// </summary>
        public int GetInt(SqlDataReader reader, int index)
        {
            try
            {
                if (index == -1 )
                    return 0;

                return reader.GetInt32(index);
            }
            catch(Exception ex)
            {
				mLogger.LogWarning(ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Follows the same defaults as GetInt but reads a 64-bit value. It is used for sample
        /// counts that may exceed the int range.
        /// </summary>
        public long GetLong(SqlDataReader reader, int index)
        {
            try
            {
                if (index == -1 )
                    return 0;

                return reader.GetInt64(index);
            }
            catch(Exception ex)
            {
				mLogger.LogWarning(ex.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Returns false for the -1 index or after any logged read failure, so a NULL flag reads as
        /// false.
        /// </summary>
        public bool GetBool(SqlDataReader reader, int index)
        {
            try
            {
                if (index == -1 )
                    return false;

                return reader.GetBoolean(index);
            }
            catch(Exception ex)
            {
				mLogger.LogWarning(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Returns 0.0 for the -1 index or after a logged read failure. Callers then pass that 0.0
        /// on like any other rate.
        /// </summary>
        public double GetDouble(SqlDataReader reader, int index)
        {
            try
            {
                if (index == -1)
                    return 0.0;

                return reader.GetDouble(index);
            }
            catch (Exception ex)
            {
                mLogger.LogWarning(ex.ToString());
                return 0.0;
            }
        }

        /// <summary>
        /// There is no -1 check here. An out-of-range index raises in the indexer and lands in the
        /// catch, which returns null without logging. A database NULL is not a byte array, so it
        /// also gives null.
        /// </summary>
        protected byte[] GetImageFromReader(SqlDataReader reader, int index)
        {
            try
            {
                if (reader[index] is System.Byte[]) {
                    return (byte[])reader[index];
                }

                return null;
            }
            catch(Exception)
            {
                return null;
            }
        }

        #endregion
    }

    /// <summary>
    /// Shared logic for Data Reader DB constants for audio elements.  Currently, no translation or serialzation  methods.
    /// </summary>
    public class AudioElementReader : BasicItemReader
    {
        /// <summary>
        /// Changes the logger's case label, so that messages from audio rows can be told apart from
        /// those of the base reader.
        /// </summary>
        public AudioElementReader()
        {
            try 
            {
                mLogger.Case = "AudioReader";
            }
            catch(System.Exception ex) 
            {
                mLogger.LogException(ex);
            }
        }

        public static AudioElementReader CreateReader(SqlDataReader reader)
        {
            AudioElementReader r = new AudioElementReader();
            r.CreateColumnData(reader);
            return r;
        }

        /// <summary>
        /// Allocates 18 slots before calling the base, so the base keeps this array and fills slots
        /// 0 to 7. Slots 8 to 17 are then set here for the audio columns.
        /// </summary>
        internal override void CreateColumnData(SqlDataReader reader)
        {
            if (mColumnData == null || mColumnData.Length < 18)
                mColumnData = new ColumnData[18];

            base.CreateColumnData(reader);  // The base class takes care of the values from the repoDBConstants

            mColumnData[13] = RepoDBConstants.GetColumnData(reader, "Filename");
            mColumnData[12] = RepoDBConstants.GetColumnData(reader, "DefaultChannel");
            mColumnData[14] = RepoDBConstants.GetColumnData(reader, "NumGroups");
            mColumnData[11] = RepoDBConstants.GetColumnData(reader, "NumTracks");
            mColumnData[9]  = RepoDBConstants.GetColumnData(reader, "Samples");
            mColumnData[10] = RepoDBConstants.GetColumnData(reader, "SamplesPerSecond");
            mColumnData[8]  = RepoDBConstants.GetColumnData(reader, "SampleWidth");
            mColumnData[15] = RepoDBConstants.GetColumnData(reader, "AudioElementID");
            mColumnData[16] = RepoDBConstants.GetColumnData(reader, "MediaGuid");
            mColumnData[17] = RepoDBConstants.GetColumnData(reader, "MediaName");
        }


        /// <summary>
        /// FillItem must run first because it sets the shared item fields. The audio-specific slots
        /// are read after it, and each one falls back to the getter defaults when its column is
        /// missing.
        /// </summary>
        public void FillAudioElement(SqlDataReader reader, AudioElement element)
        {
            FillItem(reader, element); // construct the base class first.

            element.ID = GetInt(reader, mColumnData[15].Index);
            element.Filename	 = GetString(reader, mColumnData[13].Index);
            element.NumGroups	 = GetInt(reader, mColumnData[14].Index);
            element.SampleWidth		  = GetInt(reader,   mColumnData[8].Index);
            element.Samples           = GetLong(reader,  mColumnData[9].Index);
            element.SamplesPerSecond  = GetInt(reader,   mColumnData[10].Index);
            element.Tracks		      = GetInt(reader,   mColumnData[11].Index);
            element.DefaultTrack	  = GetInt(reader,   mColumnData[12].Index);
            // MediaType is built from the MediaGuid slot (16) and the MediaName slot (17). Either
            // part is an empty string when its column is absent or NULL.
            element.MediaType		  = new MediaType(GetString(reader,  mColumnData[16].Index),  
                                                      GetString(reader,  mColumnData[17].Index)); 
        }

    }

    public class VideoElementReader : BasicItemReader
    {
        /// <summary>
        /// These three strings are the only keys in mElementContents. The ElementContentGuid column
        /// is matched against them as exact, case-sensitive text.
        /// </summary>
        const string VideoContentGuid = "5BF723D2-2214-41a7-8D0C-6ED1C97AC1F2";                                         
        const string KeyContentGuid = "DB351128-5D71-4206-BFFF-41F77186D0F5";                                          
        const string VideoAndKeyContentGuid = "CA3606D5-8CB9-4fc4-A3A2-256351F0F1F8";                                  

        /// <summary>
        /// Shared by all instances. It is filled once in the static constructor and only read after
        /// that, in both directions: from text to ElementContent, and from ElementContent back to
        /// text.
        /// </summary>
        static System.Collections.Hashtable mElementContents;

        static VideoElementReader()
        {
            mElementContents = new System.Collections.Hashtable();
            mElementContents.Add(VideoContentGuid,   ElementContent.VideoContent); 
            mElementContents.Add(KeyContentGuid,     ElementContent.KeyContent); 
            mElementContents.Add(VideoAndKeyContentGuid,   ElementContent.VideoAndKeyContent);
        }

        /// <summary>
        /// Changes the logger's case label so that failures from video rows are reported
        /// separately.
        /// </summary>
        public VideoElementReader()
        {
            try
            {
                mLogger.Case = "VideoReader";
            }
            catch(System.Exception ex)
            {
                mLogger.LogException(ex);
            }
        }


        public static VideoElementReader CreateReader(SqlDataReader reader)
        {
            VideoElementReader r = new VideoElementReader();
            r.CreateColumnData(reader);
            return r;
        }

        /// <summary>
        /// Allocates 24 slots before calling the base, so the base's length check keeps the array.
        /// The video columns then go into slots 8 to 20, 22 and 23.
        /// </summary>
        internal override void CreateColumnData(SqlDataReader reader)
        {
            if (mColumnData == null || mColumnData.Length < 24)
                mColumnData = new ColumnData[24];

            base.CreateColumnData(reader);  // The base class takes care of the values from the repoDBConstants

            mColumnData[13]	= RepoDBConstants.GetColumnData(reader, "Filename");
            mColumnData[8]	= RepoDBConstants.GetColumnData(reader, "Frames");
            mColumnData[16]	= RepoDBConstants.GetColumnData(reader, "NumGroups");
            mColumnData[10]	= RepoDBConstants.GetColumnData(reader, "Height");
            mColumnData[14]	= RepoDBConstants.GetColumnData(reader, "Icon");
            mColumnData[11]	= RepoDBConstants.GetColumnData(reader, "RegionX");
            mColumnData[12]	= RepoDBConstants.GetColumnData(reader, "RegionY");
            mColumnData[15]	= RepoDBConstants.GetColumnData(reader, "ThumbFrame");
            mColumnData[17]	= RepoDBConstants.GetColumnData(reader, "VideoElementID");
            mColumnData[9]	= RepoDBConstants.GetColumnData(reader, "Width");
            mColumnData[19]	= RepoDBConstants.GetColumnData(reader, "MediaName");
            mColumnData[18]	= RepoDBConstants.GetColumnData(reader, "MediaGuid");
            mColumnData[20]	= RepoDBConstants.GetColumnData(reader, "ElementContentGuid");
            mColumnData[22] = RepoDBConstants.GetColumnData( reader, "FrameRate" );
            mColumnData[23] = 
                RepoDBConstants.GetColumnData( reader, "IsProgressive" );
        }


        /// <summary>
        /// The base fields are filled first, followed by the video-specific columns.
        /// </summary>
        public void FillVideoElement(SqlDataReader reader, VideoElement element)
        {
            FillItem(reader, element); // construct the base class first.

            element.ID = GetInt(reader, mColumnData[17].Index);

            element.Filename		= GetString(reader, mColumnData[13].Index);
            element.Width           = GetInt(reader, mColumnData[9].Index);
            element.Height          = GetInt(reader, mColumnData[10].Index);
            element.Frames          = GetInt(reader, mColumnData[8].Index);
            element.X				= GetInt(reader, mColumnData[11].Index);
            element.Y				= GetInt(reader, mColumnData[12].Index);


            // The thumbnail bytes and the frame index go to SetThumbnail together. A missing Icon
            // column passes null, and a missing ThumbFrame column passes 0.
            byte[] image = GetImageFromReader(reader, mColumnData[14].Index);
            element.SetThumbnail(image, GetInt(reader, mColumnData[15].Index));

            element.NumGroups = GetInt(reader, mColumnData[16].Index);

            element.MediaType = new MediaType(GetString(reader, mColumnData[18].Index),  
                                              GetString(reader, mColumnData[19].Index));

            // The content kind comes from text matched against the GUID table, and the stored
            // frame rate is a double that is turned into the enum.
            element.SetElementContent(this.GetElementContent(reader, mColumnData[20].Index));
            element.FrameRate = 
                Renlerix.Utility.TimeCode.GetFrameRateAsEnum( GetDouble( reader, mColumnData[22].Index ) );

            element.IsProgressive = GetBool( reader, mColumnData[23].Index );
        }


        /// <summary>
        /// The Hashtable indexer returns null for text that is not a key. Unboxing that null to
        /// ElementContent throws, and the catch logs it and returns VideoAndKeyContent. This means
        /// lowercase text, NULL, or a missing column all end as VideoAndKeyContent.
        /// </summary>
        private ElementContent GetElementContent(SqlDataReader reader, int index)
        {
            try
            {
                return (ElementContent)mElementContents[GetString(reader, index)]; 
            }
            catch(System.Exception ex)
            {
                mLogger.LogException(ex);
                return ElementContent.VideoAndKeyContent;
            }
        }

        /// <summary>
        /// Does a reverse lookup with a linear scan over the three entries. The three values are
        /// distinct, so at most one key can match. When nothing matches, it falls back to the same
        /// VideoAndKeyContent key that GetElementContent uses as its default.
        /// </summary>
        public static string GetElementContentGuid(VideoElement e)
        {
            foreach (object o in mElementContents.Keys)
            {
                if ((ElementContent)mElementContents[o] == e.ElementContent)
                    return o.ToString();
            }

            return VideoAndKeyContentGuid;
        }
    }
}
