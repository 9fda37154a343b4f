using System;
using System.Data.Odbc;
using System.Data.SqlClient;
using SqlDataReader = System.Data.Common.DbDataReader;
using System.Linq;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.BackEnd.Database
{
    /// <summary>
    /// Holds information about the columns available in data retrieved from the database
    /// </summary>
    public struct ColumnData
    {
        /// <summary>
        /// Column name
        /// </summary>
        public string Name;

        /// <summary>
        /// Index in the odbc cursor/sql reader
        /// </summary>
        public int Index;

        /// <summary>
        /// CTor
        /// </summary>
        /// <param name="name">Column name</param>
        public ColumnData(string name)
        {
            Name = name;
            // -1 marks a column that has not been located in a result set. Reader ordinals start
            // at 0.
            Index = -1;
        }
    }

    /// <summary>
    /// Contains the names of the database columns.
    /// This class should contain all columns for Click3D databases plus Solsavel.
    /// If the DB is changed, the text values will need to be changed to IDs
    /// </summary>
    public class RepoDBConstants
    {
        /// <summary>
        /// Name of the DB details SP
        /// </summary>
        public const string GetElementGroupDetails = "GetGroupFromID";

        /// <summary>
        /// Name of get group audio sp
        /// </summary>
        public const string GetGroupAudioElements = "GetGroupAudioElements2";

        /// <summary>
        /// Name of get group video elementssp
        /// </summary>
        public const string GetGroupVideoElements = "GetGroupVideoElements";

        /// <summary>
        /// Name of sp call to get all groups
        /// </summary>
        public const string GetAllGroups = "GetAllGroups";

        /// <summary>
        /// Name of sp call to get Audio Elements
        /// </summary>
        public const string GetAudioElements = "GetAudioElements";

        /// <summary>
        /// Name of sp call to get video elements
        /// </summary>
        public const string GetVideoElements = "GetVideoElements";

        /// <summary>
        /// Name of sp call to get group from user defined id
        /// </summary>
        public const string GetGroupFromUserDefinedID = "GetGroupFromLabel";

        /// <summary>
        /// Name of sp call to get Group From GUID
        /// </summary>
        public const string GetGroupFromGUID = "GetGroupFromGUID";

        /// <summary>
        /// Name of sp call to get Audio From GUID
        /// </summary>
        public const string GetAudioFromGUID = "GetAudioFromGUID";

        /// <summary>
        /// Name of sp call to get Video from GUID
        /// </summary>
        public const string GetVideoFromGUID = "GetVideoFromGUID";

        /// <summary>
        /// Name of sp call to get number of groups audio is found in
        /// </summary>
        public const string GetNumGroupsForAudio = "GetNumGroupsForAudio";

        /// <summary>
        /// Name of sp call to get number of groups video is found in
        /// </summary>
        public const string GetNumGroupsForVideo = "GetNumGroupsForVideo";

        /// <summary>
        /// Name of sp call to get id list in FIFO order
        /// </summary>
        public const string GetIdListFifo = "GetGroupIdListFifo";

        /// <summary>
        /// Name of sp call to get metadata for selected item
        /// </summary>
        public const string GetItemMetadata = "GetItemMetadata";

        /// <summary>
        /// Name of sp to get the number of transactions a group has
        /// looks thru SchedulableActions, Databinding, and VisualItems
        /// </summary>
        public const string GetElementGroupTransactionCount = "sp_getElementGroupTransactionCount";

        /// <summary>
        /// Name of sp call to insert new DublinCore row
        /// </summary>
        public const string InsertDublin = "InsertDublinData";

        /// <summary>
        /// insert a copy of dublin data
        /// </summary>
        public const string InsertCopiedDublin = "InsertCopiedDublinData";

        /// <summary>
        /// insert audio as a standalone element
        /// </summary>
        public const string InsertAudio = "InsertAudioElement";

        /// <summary>
        /// insert video as a standalone element
        /// </summary>
        public const string InsertVideo = "InsertVideoElement_V1";

        /// <summary>
        /// Name of sp call to create a group
        /// </summary>
        public const string CreateGroup = "CreateElementGroup_V3";

        /// <summary>
        /// Name of sp call to add audio to a group
        /// </summary>
        public const string AddAudioToGroup = "AddAudioElementToGroup";

        /// <summary>
        /// Name of sp call to add video to a group
        /// </summary>
        public const string AddVideoToGroup = "AddVideoElementToGroup";

        /// <summary>
        /// Name of sp to update DublinCore rows
        /// </summary>
        public const string UpdateDublinData = "UpdateDublinData";

        /// <summary>
        /// Name of sp to update Video Element Icon
        /// </summary>
        public const string UpdateVideoThumb = "UpdateVideoElementIcon";

        /// <summary>
        /// Name of sp to update ElementGroup data
        /// </summary>
        public const string UpdateElementGroup = "UpdateElementGroup_V3";

        /// <summary>
        /// Name of sp to update group audio data
        /// </summary>
        public const string UpdateGroupAudio = "UpdateGroupAudioElement";

        /// <summary>
        /// Name of sp to update group video data
        /// </summary>
        public const string UpdateGroupVideo = "UpdateGroupVideoElement";

        /// <summary>
        /// Name of sp call to delete group
        /// </summary>
        public const string DeleteGroup = "DeleteElementGroup";

        /// <summary>
        /// Name of sp call to delete audio element
        /// </summary>
        public const string DeleteAudioElement = "DeleteAudioElement";

        /// <summary>
        /// Name of sp call to delete video element
        /// </summary>
        public const string DeleteVideoElement = "DeleteVideoElement";

        /// <summary>
        /// Name of sp call to remove video from group
        /// </summary>
        public const string RemoveVideoFromGroup = "RemoveVideoElementFromGroup";

        /// <summary>
        /// Name of sp call to remove audio from group
        /// </summary>
        public const string RemoveAudioFromGroup = "RemoveAudioElementFromGroup";

        #region Columns
        /// <summary>
        /// Column name of DublinID
        /// </summary>
        public const string DublinID = "DublinID";

        /// <summary>
        /// Column name of Name
        /// </summary>
        public const string Name = "Title";

        /// <summary>
        /// Column name of User
        /// </summary>
        public const string User = "Author";

        /// <summary>
        /// Column name of Description
        /// </summary>
        public const string Description = "Description";

        /// <summary>
        /// Column name of Identifier
        /// </summary>
        public const string Identifier = "Identifier";

        /// <summary>
        /// Column name of DateCreated
        /// </summary>
        public const string DateCreated = "DateCreated";

        /// <summary>
        /// Column name of DateModified
        /// </summary>
        public const string DateModified = "DateModified";

        /// <summary>
        /// Column name for the SystemID field in Metadata
        /// </summary>
        public const string SystemID = "SystemID";

        /// <summary>
        /// Column name of Metadata
        /// </summary>
        public const string Metadata = "Metadata";

        /// <summary>
        /// Column name of Filename
        /// </summary>
        public const string Filename = "Filename";

        /// <summary>
        /// Column name of NumGroups
        /// </summary>
        public const string NumGroups = "NumGroups";

        /// <summary>
        /// Column name of the media type identifier assigned to element
        /// </summary>
        public const string MediaTypeID = "MediaGuid";

        /// <summary>
        /// Column name of the media type name assigned to element
        /// </summary>
        public const string MediaTypeName = "MediaName";

        /// <summary>
        /// Column name of Icon
        /// </summary>
        public const string Icon = "Icon";

        /// <summary>
        /// Column name of ThumbFrame
        /// </summary>
        public const string ThumbFrame = "ThumbFrame";

        /// <summary>
        /// Column name of DefaultChannel
        /// </summary>
        public const string DefaultChannel = "DefaultChannel";

        /// <summary>
        /// Column name of Offset
        /// </summary>
        public const string Offset = "Offset";

        /// <summary>
        /// Column name of Channel
        /// </summary>
        public const string Channel = "Channel";

        /// <summary>
        /// Column name of the element identifier for audio elements
        /// </summary>
        public const string AudioElementID = "AudioElementID";

        /// <summary>
        /// Column name of SamplesPerSecond
        /// </summary>
        public const string SamplesPerSecond = "SamplesPerSecond";

        /// <summary>
        /// Column name of SampleWidth
        /// </summary>
        public const string SampleWidth = "SampleWidth";

        /// <summary>
        /// Column name of Samples
        /// </summary>
        public const string NumSamples = "Samples";

        /// <summary>
        /// Column Name of NumTracks
        /// </summary>
        public const string NumTracks = "NumTracks";

        /// <summary>
        /// Column name of StartSample
        /// </summary>
        public const string StartSample = "StartSample";

        /// <summary>
        /// Column name of EndSample
        /// </summary>
        public const string EndSample = "EndSample";

        /// <summary>
        /// Column name of the element identifier for video elements
        /// </summary>
        public const string VideoElementID = "VideoElementID";

        /// <summary>
        /// Column name of Frames
        /// </summary>
        public const string Frames = "Frames";

        /// <summary>
        /// Column Name of HasKey
        /// </summary>
        public const string HasKey = "HasKey";

        /// <summary>
        /// Column Name of Width
        /// </summary>
        public const string Width = "Width";

        /// <summary>
        /// Column name of Height
        /// </summary>
        public const string Height = "Height";

        /// <summary>
        /// Column name of RegionX
        /// </summary>
        public const string RegionX = "RegionX";

        /// <summary>
        /// Column name of RegionY
        /// </summary>
        public const string RegionY = "RegionY";

        /// <summary>
        /// Column name for the element content guid
        /// </summary>
        public const string ElementContentGuid = "ElementContentGuid";

        /// <summary>
        /// Column name of FrameRate
        /// </summary>
        public const string FrameRate = "FrameRate";

        /// <summary>
        /// Column name of IsProgressive
        /// </summary>
        public const string IsProgressive = "IsProgressive";

        /// <summary>
        /// Column name of StartFrame
        /// </summary>
        public const string StartFrame = "StartFrame";

        /// <summary>
        /// Column name of EndFrame
        /// </summary>
        public const string EndFrame = "EndFrame";

        /// <summary>
        /// Column name of UseKey
        /// </summary>
        public const string UseKey = "UseKey";

        /// <summary>
        /// Column name of HoldLastFrame
        /// </summary>
        public const string HoldLastFrame = "HoldLastFrame";

        /// <summary>
        /// Column name of PrimaryVideo
        /// </summary>
        public const string PrimaryVideo = "PrimaryVideo";

        /// <summary>
        /// Column name of GroupWidth
        /// </summary>
        public const string GroupWidth = "GroupWidth";

        /// <summary>
        /// Column name of GroupHeight
        /// </summary>
        public const string GroupHeight = "GroupHeight";

        /// <summary>
        /// Column name of GroupX
        /// </summary>
        public const string GroupX = "GroupX";

        /// <summary>
        /// Column name of GroupY
        /// </summary>
        public const string GroupY = "GroupY";

        /// <summary>
        /// Column name for a group identifier
        /// </summary>
        public const string GroupID = "ElementGroupID";

        /// <summary>
        /// Column namefor user defined ID
        /// </summary>
        public const string UserDefinedID = "Label";

        /// <summary>
        /// Column for element group value
        /// </summary>
        public const string LoopEnabled = "LoopEnabled";

        /// <summary>
        /// Column for element group
        /// </summary>
        public const string LoopInFrame = "LoopInFrame";

        /// <summary>
        /// Column for element group
        /// </summary>
        public const string LoopOutFrame = "LoopOutFrame";

        /// <summary>
        /// Column for number of iterations loop should continue
        /// </summary>
        public const string NumLoops = "NumLoops";

        /// <summary>
        /// Column for item expiration date
        /// </summary>
        public const string ExpirationDate = "ExpirationDate";

        /// <summary>
        /// Column for first frame on cue value
        /// </summary>
        public const string FirstFrameOnCue = "FirstFrameOnCue";

        /// <summary>
        /// Column for ID on cue value
        /// </summary>
        public const string IDOnCueFrame = "IDOnCueFrame";

        /// <summary>
        /// Audio Preset
        /// </summary>
        public const string AudioPreset = "AudioPreset";

        /// <summary>
        /// Video Preset
        /// </summary>
        public const string VideoPreset = "VideoPreset";

        /// <summary>
        /// Camio VCID
        /// </summary>
        public const string CamioVirtualChannel = "CamioVirtualChannel";

        #endregion

        /// <summary>
        /// Gets the column information from the result set
        /// </summary>
        /// <param name="r">SQL result reader</param>
        /// <param name="col">Column name to find information about</param>
        /// <returns>the column data structure including the columns index</returns>
        static internal ColumnData GetColumnData(SqlDataReader r, string col)
        {
            ColumnData colData = new ColumnData(col);

            // The name is recorded before the lookup, so it is kept even when the column is not
            // found.
            colData.Name = col;

            // GetOrdinal throws IndexOutOfRangeException when the result set has no column of this
            // name.
            try
            {
                // The ordinal is resolved once per reader, so row reads can go by index instead of
                // by name.
                colData.Index = r.GetOrdinal(col);
                return colData;
            }
            catch (Exception)
            {
                // Lookup failures are absorbed. A stored procedure result that lacks some of the
                // mapped columns still produces a column map, and building the reader does not
                // stop.
                return colData;
            }
        }
    }
}
