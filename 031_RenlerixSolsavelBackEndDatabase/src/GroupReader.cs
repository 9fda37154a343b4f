/*
 * Maps rows returned by the group stored procedures onto ElementGroup objects. CreateReader builds
 * a GroupReader and resolves, once per result set, where each needed column sits. It stores these
 * positions in mColumnData, indexed by GroupColumns values that continue after the shared item
 * slots. FillGroup is then called for each row with the same reader and reads every value through
 * the stored ordinals. The column lookup must therefore run before any fill, and every row filled
 * must come from a reader with the same columns.
 */
using System;
using System.Data.Odbc;
using System.Data.SqlClient;
using SqlDataReader = System.Data.Common.DbDataReader;
using System.Linq;
using static Renlerix.Utility.TimeCode;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.BackEnd.Database
{
    /// <summary>
    /// Implememtation of <see cref="IElementReader" /> for element groups.
    /// </summary>
    public class GroupReader : BasicItemReader
    {
        /// <summary>
        /// CTor
        /// </summary>
        public GroupReader()
        {
            // Setting the logger case is wrapped so that a failure there is only logged and does
            // not stop the reader from being constructed.
            try
            {
                mLogger.Case = "GroupReader";
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }
        }

        /// <summary>
        /// Factory method to create a <see cref="GroupReader" /> object from a database query result
        /// </summary>
        /// <param name="reader">Database query results object of type <see cref="SqlDataReader" /> or <see cref="OdbcDataReader" /></param>
        /// <returns>new <see cref="GroupReader" /> object</returns>
        public static GroupReader CreateReader(SqlDataReader reader)
        {
            // Column ordinals are resolved before the reader is returned, so callers can go
            // straight to FillGroup for each row.
            GroupReader newReader = new GroupReader();
            newReader.CreateColumnData(reader);
            return newReader;
        }

        /// <summary>
        /// Define the columns available from the database. All the columns for <see cref="BasicItem" /> as well
        /// as the columns for <see cref="ElementGroup" />
        /// </summary>
        /// <param name="reader">Database query results object</param>
        internal override void CreateColumnData(SqlDataReader reader)
        {
            // GroupColumns starts where ItemColumns ends: NumItemColumns is 8, so the group
            // entries take slots 8 to 21 and NumColumns is 22. An existing array that is already
            // large enough is reused rather than replaced.
            if (mColumnData == null || mColumnData.Length < (int)GroupColumns.NumColumns)
            {
                mColumnData = new ColumnData[(int)GroupColumns.NumColumns];
            }

            // The base call runs after sizing, so the item entries it writes share the array with
            // the group entries assigned below.
            base.CreateColumnData(reader);

            // GetColumnData catches the lookup failure and leaves Index at -1, so a result set
            // lacking some group columns still yields a reader; the Get helpers then receive -1
            // for those slots.
            mColumnData[(int)GroupColumns.ElementGroupID] = RepoDBConstants.GetColumnData(
                                                    reader, RepoDBConstants.GroupID);
            mColumnData[(int)GroupColumns.ExpirationDate] = RepoDBConstants.GetColumnData(reader,
                RepoDBConstants.ExpirationDate);
            mColumnData[(int)GroupColumns.LoopEnabled] = RepoDBConstants.GetColumnData(reader,
                RepoDBConstants.LoopEnabled);
            mColumnData[(int)GroupColumns.LoopInFrame] = RepoDBConstants.GetColumnData(reader,
                RepoDBConstants.LoopInFrame);
            mColumnData[(int)GroupColumns.LoopOutFrame] = RepoDBConstants.GetColumnData(reader,
                RepoDBConstants.LoopOutFrame);
            mColumnData[(int)GroupColumns.NumLoopIterations] = RepoDBConstants.GetColumnData(reader,
                RepoDBConstants.NumLoops);
            mColumnData[(int)GroupColumns.ShowFirstFrameOnCue] = RepoDBConstants.GetColumnData(reader,
                RepoDBConstants.FirstFrameOnCue);
            mColumnData[(int)GroupColumns.ShowIDOnCue] = RepoDBConstants.GetColumnData(reader,
                RepoDBConstants.IDOnCueFrame);
            // The group thumbnail image is read from the column named Icon.
            mColumnData[(int)GroupColumns.Thumbnail] = RepoDBConstants.GetColumnData(reader, RepoDBConstants.Icon);
            mColumnData[(int)GroupColumns.ThumbFrame] = RepoDBConstants.GetColumnData(reader,
                                                RepoDBConstants.ThumbFrame);
            // The user defined ID slot is bound to the column named Label.
            mColumnData[(int)GroupColumns.UserDefinedId] = RepoDBConstants.GetColumnData(reader,
                RepoDBConstants.UserDefinedID);
            mColumnData[(int)GroupColumns.AudioPreset] = RepoDBConstants.GetColumnData(reader,
                RepoDBConstants.AudioPreset);
            mColumnData[(int)GroupColumns.VideoPreset] = RepoDBConstants.GetColumnData(reader,
                RepoDBConstants.VideoPreset);
            mColumnData[(int)GroupColumns.CamioVirtualChannel] = RepoDBConstants.GetColumnData(reader,
                RepoDBConstants.CamioVirtualChannel);
        }

        /// <summary>
        /// Fill a <see cref="ElementGroup" /> object from a query result returned by a SP
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="group"></param>
        /// <param name="frameRate">The video/audio frame rate</param>
        public void FillGroup(SqlDataReader reader, ElementGroup group, FrameRates frameRate)
        {
            // Base element members
            FillItem(reader, group);

            // Item members
            ((BasicItem)group).ID = GetInt(reader, mColumnData[(int)GroupColumns.ElementGroupID].Index);
            // The label comes from the Label column that CreateColumnData mapped to the
            // UserDefinedId slot.
            group.Label = GetString(reader, mColumnData[(int)GroupColumns.UserDefinedId].Index);

            // Group specific members
            group.LoopEnabled = GetBool(reader, mColumnData[(int)GroupColumns.LoopEnabled].Index);
            // Loop in and out points are read as integer frame numbers and passed to the group
            // together with the frame rate supplied by the caller.
            group.LoopInFrame(GetInt(reader, mColumnData[(int)GroupColumns.LoopInFrame].Index),
                              frameRate);
            group.LoopOutFrame(GetInt(reader, mColumnData[(int)GroupColumns.LoopOutFrame].Index),
                               frameRate);
            group.NumLoopIterations = GetInt(reader, mColumnData[(int)GroupColumns.NumLoopIterations].Index);

            // The raw image bytes are read first so they can be handed over in one call with the
            // thumbnail frame number.
            Byte[] img = GetImageFromReader(reader, mColumnData[(int)GroupColumns.Thumbnail].Index);

            group.SetThumbnail(img,
                GetInt(reader, mColumnData[(int)GroupColumns.ThumbFrame].Index));

            // The ShowIDOnCue value comes from the column named IDOnCueFrame.
            group.ShowFirstFrameOnCue = GetBool(reader, mColumnData[(int)GroupColumns.ShowFirstFrameOnCue].Index);
            group.ShowIDOnCue = GetBool(reader, mColumnData[(int)GroupColumns.ShowIDOnCue].Index);
            group.ExpirationDate = GetDateTime(reader, mColumnData[(int)GroupColumns.ExpirationDate].Index);

            // The presets and the virtual channel are read as plain strings with no conversion.
            group.AudioPreset = GetString(reader, mColumnData[(int)GroupColumns.AudioPreset].Index);
            group.VideoPreset = GetString(reader, mColumnData[(int)GroupColumns.VideoPreset].Index);
            group.CamioVirtualChannel = GetString(reader, mColumnData[(int)GroupColumns.CamioVirtualChannel].Index);
        }
    }
}
