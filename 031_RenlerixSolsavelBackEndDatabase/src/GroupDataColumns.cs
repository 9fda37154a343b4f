using System;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Linq;

namespace Renlerix.Solsavel.BackEnd.Database
{
    /// <summary>
    /// Indexes the types of data to be collected from a stored procedure result that is returned as
    /// a reader from a database.
    /// </summary>
    public enum ItemColumns
    {
        /// <summary>
        /// Identifier Column, cast as string
        /// </summary>
        Identifier = 0,

        /// <summary>
        /// Name of element column
        /// </summary>
        Name,

        /// <summary>
        /// Description of element column
        /// </summary>
        Description,

        /// <summary>
        /// Author for element column
        /// </summary>
        User,

        /// <summary>
        /// Creation date column
        /// </summary>
        DateCreated,

        /// <summary>
        /// Modified Date column
        /// </summary>
        DateModified,

        /// <summary>
        /// Media specific column value
        /// </summary>
        SystemID,

        /// <summary>
        /// Metadata column value
        /// </summary>
        Metadata,

        /// <summary>
        /// Number of columns in the item reader
        /// </summary>
        NumItemColumns
    };

    /// <summary>
    /// Indexes the types of data to be collected from a stored procedure result that is returned as
    /// a reader from a database.
    /// </summary>
    public enum GroupColumns
    {
        /// <summary>
        /// Column of DB containing value for no restart at end of loop flag
        /// </summary>
        LoopEnabled = (int)ItemColumns.NumItemColumns,

        /// <summary>
        /// Column of DB conatining frame to start looping
        /// </summary>
        LoopInFrame,

        /// <summary>
        /// Column of DB containing frame number at the end of looping item
        /// </summary>
        LoopOutFrame,

        /// <summary>
        /// Column of DB holding number of iterations of looping to play
        /// </summary>
        NumLoopIterations,

        /// <summary>
        /// Column of DB containing a display image
        /// of the item.
        /// </summary>
        Thumbnail,

        /// <summary>
        /// Designated frame to display in thumbnail
        /// </summary>
        ThumbFrame,

        /// <summary>
        /// Column of DB containing flag to show thumbnail at top of cue
        /// </summary>
        ShowFirstFrameOnCue,

        /// <summary>
        /// Column of DB containing flag for showing elements identifier 
        /// at top of cue
        /// </summary>
        ShowIDOnCue,

        /// <summary>
        /// Column of DB containing expiration date of this item
        /// </summary>
        ExpirationDate,

        /// <summary>
        /// Element group identifier
        /// </summary>
        ElementGroupID,

        /// <summary>
        /// User Defined ID
        /// </summary>
        UserDefinedId,

        /// <summary>
        /// Audio Preset
        /// </summary>
        AudioPreset,

        /// <summary>
        /// Video Preset
        /// </summary>
        VideoPreset,

        /// <summary>
        /// Camio VCID
        /// </summary>
        CamioVirtualChannel,

        /// <summary>
        /// Number of columns
        /// </summary>
        NumColumns
    };

    /// <summary>
    /// Indexes the types of data to be collected from a stored procedure result that is returned as
    /// a reader from a database.
    /// </summary>
    public enum GroupAudioColumns
    {
        /// <summary>
        /// Column name for the element offset
        /// </summary>
        Offset = (int)AudioColumns.NumAudioColumns,

        /// <summary>
        /// Column of DB containing start sample in audio element
        /// </summary>
        StartSample,

        /// <summary>
        /// Column of DB containing end sample in audio element
        /// </summary>
        EndSample,

        /// <summary>
        /// Channel
        /// </summary>
        Channel,

        /// <summary>
        /// Number of columns
        /// </summary>
        NumColumns
    };

    /// <summary>
    /// Indexes the types of data to be collected from a stored procedure result that is returned as
    /// a reader from a database.
    /// </summary>
    public enum AudioColumns
    {
        /// <summary>
        /// Column of DB containing sample width
        /// </summary>
        SampleWidth = (int)ItemColumns.NumItemColumns,

        /// <summary>
        /// Column name for number of samples contained in the element
        /// </summary>
        Samples,

        /// <summary>
        /// Column name for samples per second of this element
        /// </summary>
        SamplesPerSecond,

        /// <summary>
        /// Column name for number of tracks contained in the element
        /// </summary>
        NumTracks,

        /// <summary>
        /// Column name for default channel
        /// </summary>
        DefaultChannel,

        /// <summary>
        /// Column of DB containing path to file on disk
        /// </summary>
        Filename,

        /// <summary>
        /// Column of DB containing how many groups object belongs to
        /// </summary>
        NumGroups,

        /// <summary>
        /// AudioElementID
        /// </summary>
        AudioElementID,

        /// <summary>
        /// MediaTypeID
        /// </summary>
        MediaTypeID,

        /// <summary>
        /// MediaTypeName
        /// </summary>
        MediaTypeName,

        /// <summary>
        /// Number of columns in an audio element
        /// </summary>
        NumAudioColumns,
    };

    /// <summary>
    /// Indexes the types of data to be collected from a stored procedure result that is returned as
    /// a reader from a database.
    /// </summary>
    public enum GroupVideoColumns
    {
        /// <summary>
        /// StartFrame
        /// </summary>
        StartFrame = (int)VideoColumns.NumColumns,

        /// <summary>
        /// EndFrame
        /// </summary>
        EndFrame,

        /// <summary>
        /// UseKey
        /// </summary>
        UseKey,

        /// <summary>
        /// Column of DB containing flag to hold last frame until
        /// end of item duration time
        /// </summary>
        HoldLastFrame,

        /// <summary>
        /// Column of DB used to determine if element is the 
        /// primary video of a group object
        /// </summary>
        PrimaryVideo,

        /// <summary>
        /// Column of DB indicating width of a groups window
        /// </summary>
        GroupWidth,

        /// <summary>
        /// Column of DB indicating height of a groups window
        /// </summary>
        GroupHeight,

        /// <summary>
        /// Column of DB indicating x position of group
        /// </summary>
        GroupX,

        /// <summary>
        /// Column of DB indication y position of group
        /// </summary>
        GroupY,

        /// <summary>
        /// Channel
        /// </summary>
        Channel,

        /// <summary>
        /// Offset
        /// </summary>
        Offset,

        /// <summary>
        /// Number of columns
        /// </summary>
        NumColumns

    };

    /// <summary>
    /// Indexes the types of data to be collected from a stored procedure result that is returned as
    /// a reader from a database.
    /// </summary>
    public enum VideoColumns
    {
        /// <summary>
        /// Column of DB containing frames per second video was captured
        /// at
        /// </summary>
        Frames = (int)ItemColumns.NumItemColumns,

        /// <summary>
        /// Column of DB containing pixel width of video
        /// </summary>
        Width,

        /// <summary>
        /// Column of DB containing pixel height of video
        /// </summary>
        Height,

        /// <summary>
        /// Column of DB containing x offset of play window
        /// </summary>
        RegionX,

        /// <summary>
        /// Column of DB containing y offset from start of video
        /// </summary>
        RegionY,

        /// <summary>
        /// Column of DB containing path to file
        /// </summary>
        Filename,

        /// <summary>
        /// Column of DB containing icon image path
        /// </summary>
        Icon,

        /// <summary>
        /// Column of DB containing frame to use when displaying
        /// item.
        /// </summary>
        ThumbFrame,

        /// <summary>
        /// Column of DB contianing number of groups item belongs to
        /// </summary>
        NumGroups,

        /// <summary>
        /// Column of DB containg the video element identifier
        /// </summary>
        VideoElementID,

        /// <summary>
        /// Element Type ID
        /// </summary>
        MediaTypeID,

        /// <summary>
        /// MediaTypeName
        /// </summary>
        MediaTypeName,

        /// <summary>
        /// Column of DB containing template tie in. Defaults to GUID_NULL
        /// </summary>
        ElementContentID,

        /// <summary>
        /// Column of DB containing default channel the element is assigned to
        /// </summary>
        DefaultChannel,

        /// <summary>
        /// Frame rate.  Returned as a string from DB.
        /// </summary>
        FrameRate,

        /// <summary>
        /// Column name of IsProgressive
        /// </summary>
        IsProgressive,

        /// <summary>
        /// Number of columns in a video element
        /// </summary>
        NumColumns
    };
}
