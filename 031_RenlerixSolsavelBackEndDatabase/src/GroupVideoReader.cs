/*
 * Reads rows from the group video stored procedures into GroupVideoElement objects, extending the
 * video element reader with per-group playback and placement columns. CreateReader resolves the
 * column ordinals once into mColumnData, where the GroupVideoColumns slots follow the VideoColumns
 * slots. FillGroupElement fills the plain video members through FillVideoElement and then adds the
 * group-specific values from the same row. The lookup must run before any fill, and each row
 * filled must come from a reader with the same columns.
 */
using System;
using System.Data.Odbc;
using System.Data.SqlClient;
using SqlDataReader = System.Data.Common.DbDataReader;
using System.Linq;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using static Renlerix.Utility.TimeCode;

namespace Renlerix.Solsavel.BackEnd.Database
{
    /// <summary>
    /// Implememtation of <see cref="IElementReader" /> for Group video elements.
    /// </summary>
    public class GroupVideoReader : VideoElementReader
    {
        /// <summary>
        /// CTor
        /// </summary>
        public GroupVideoReader()
        {
            // Setting the logger case is wrapped so that a failure is only logged and construction
            // still completes.
            try
            {
                mLogger.Case = "GroupVideoReader";
            }
            catch (Exception e)
            {
                mLogger.LogException(e);
            }

        }

        /// <summary>
        /// Factory method to create a <see cref="GroupVideoReader" /> object from a database query result
        /// </summary>
        /// <param name="reader">Database query results object of type <see cref="SqlDataReader" /> or <see cref="OdbcDataReader" /></param>
        /// <returns>new <see cref="GroupVideoReader" /> object</returns>
        public static GroupVideoReader CreateReader(SqlDataReader reader)
        {
            // Ordinals are resolved here so the returned reader is ready for FillGroupElement on
            // each row.
            GroupVideoReader newReader = new GroupVideoReader();
            newReader.CreateColumnData(reader);
            return newReader;
        }

        /// <summary>
        /// Define the columns available from the database. All the columns for <see cref="VideoElement" /> as well
        /// as the columns for <see cref="GroupVideoElement" />
        /// </summary>
        /// <param name="reader">Database query results object</param>
        internal override void CreateColumnData(SqlDataReader reader)
        {
            // VideoColumns ends at 24 (8 item slots plus 16 video slots), so the group video
            // entries take slots 24 to 34 and the array holds 35 entries. An existing array of at
            // least that size is kept.
            if (mColumnData == null || mColumnData.Length < (int)GroupVideoColumns.NumColumns)
            {
                mColumnData = new ColumnData[(int)GroupVideoColumns.NumColumns];
            }

            // The base lookup runs after sizing, so the item and video entries land in the same
            // array as the group entries below.
            base.CreateColumnData(reader);

            // A column missing from the result set is given Index -1 rather than raising an error,
            // so partial result sets still produce a reader.
            mColumnData[(int)GroupVideoColumns.EndFrame] = RepoDBConstants.GetColumnData(
                                                                reader,RepoDBConstants.EndFrame);
            mColumnData[(int)GroupVideoColumns.GroupHeight] = RepoDBConstants.GetColumnData(
                                                                reader,RepoDBConstants.GroupHeight);
            mColumnData[(int)GroupVideoColumns.GroupWidth] = RepoDBConstants.GetColumnData(
                                                                reader,RepoDBConstants.GroupWidth);
            mColumnData[(int)GroupVideoColumns.GroupX] = RepoDBConstants.GetColumnData(
                                                                reader,RepoDBConstants.GroupX);
            mColumnData[(int)GroupVideoColumns.GroupY] = RepoDBConstants.GetColumnData(
                                                                reader,RepoDBConstants.GroupY);
            mColumnData[(int)GroupVideoColumns.HoldLastFrame] = RepoDBConstants.GetColumnData(
                                                                reader,RepoDBConstants.HoldLastFrame);
            mColumnData[(int)GroupVideoColumns.PrimaryVideo] = RepoDBConstants.GetColumnData(
                                                                reader,RepoDBConstants.PrimaryVideo);
            mColumnData[(int)GroupVideoColumns.StartFrame] = RepoDBConstants.GetColumnData(
                                                                reader,RepoDBConstants.StartFrame);
            mColumnData[(int)GroupVideoColumns.UseKey] = RepoDBConstants.GetColumnData(
                                                                reader,RepoDBConstants.UseKey);
            // Offset fills slot 34 and Channel slot 33; the assignment order here does not matter
            // because each goes to its own enum slot.
            mColumnData[(int)GroupVideoColumns.Offset] = RepoDBConstants.GetColumnData(
                                                                reader,RepoDBConstants.Offset);
            mColumnData[(int)GroupVideoColumns.Channel] = RepoDBConstants.GetColumnData(
                                                                reader,RepoDBConstants.Channel);
        }

        /// <summary>
        /// Fill a <see cref="GroupVideoElement" /> object from a query result returned by a SP
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="element"></param>
        public void FillGroupElement(SqlDataReader reader, GroupVideoElement element)
        {
            // The video element members are filled first through the base reader, using the slots
            // it set up in the base lookup.
            FillVideoElement(reader, element);

            // Start and end frames are stored as raw integers with no frame rate conversion.
            element.StartFrame = GetInt(reader, mColumnData[(int)GroupVideoColumns.StartFrame].Index);
            element.EndFrame = GetInt(reader, mColumnData[(int)GroupVideoColumns.EndFrame].Index);
            element.UseKey = GetBool(reader, mColumnData[(int)GroupVideoColumns.UseKey].Index);
            element.HoldLastFrame = GetBool(reader, mColumnData[(int)GroupVideoColumns.HoldLastFrame].Index);
            element.PrimaryVideo = GetBool(reader, mColumnData[(int)GroupVideoColumns.PrimaryVideo].Index);
            // The group window size and position are read as plain integers.
            element.GroupWidth = GetInt(reader, mColumnData[(int)GroupVideoColumns.GroupWidth].Index);
            element.GroupHeight = GetInt(reader, mColumnData[(int)GroupVideoColumns.GroupHeight].Index);
            element.GroupX = GetInt(reader, mColumnData[(int)GroupVideoColumns.GroupX].Index);
            element.GroupY = GetInt(reader, mColumnData[(int)GroupVideoColumns.GroupY].Index);
            element.Offset = GetInt(reader, mColumnData[(int)GroupVideoColumns.Offset].Index);
            // The value from the Channel column is stored in the element's Track property.
            element.Track = GetInt(reader, mColumnData[(int)GroupVideoColumns.Channel].Index);
        }
    }
}
