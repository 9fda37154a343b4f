/*
 * Reads grouped audio rows by extending AudioElementReader with four more columns: Offset,
 * StartSample, EndSample and Channel, held in slots 18–21 of the inherited mColumnData array.
 * CreateReader builds a reader and maps column positions from a DbDataReader. FillGroupElement
 * then copies the current row into a GroupAudioElement, so the mapping must run first.
 */
using System;
using System.Data.SqlClient;
using SqlDataReader = System.Data.Common.DbDataReader;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Utility.Logging;

namespace Renlerix.Solsavel.BackEnd.Database
{
	public class GroupAudioReader : AudioElementReader
	{
		public GroupAudioReader()
		{
			// A failure while setting the log case is logged and swallowed, so construction still
			// succeeds.
			try
			{
                mLogger.Case = "GroupAudioReader";

			}
			catch (Exception ex)
			{
				mLogger.LogException(ex);
			}
		}

		public static GroupAudioReader CreateReader(SqlDataReader reader)
		{

			GroupAudioReader Reader = new GroupAudioReader();
			Reader.CreateColumnData(reader);

			return Reader;
		}

		internal override void CreateColumnData(SqlDataReader reader)
		{
			// Sizes the array to at least 22 before the base call, so indexes 18–21 exist. An
			// array already that large is kept.
			if (mColumnData == null || mColumnData.Length < 22)
			{
				mColumnData = new ColumnData[22];
			}

			base.CreateColumnData(reader);

			// The ref local writes the lookup result straight into the array slot.
			ref ColumnData channelColumn = ref mColumnData[21];
			channelColumn = RepoDBConstants.GetColumnData(reader, "Channel");
			ref ColumnData endSampleColumn = ref mColumnData[20];
			endSampleColumn = RepoDBConstants.GetColumnData(reader, "EndSample");
			ref ColumnData offsetColumn = ref mColumnData[18];
			offsetColumn = RepoDBConstants.GetColumnData(reader, "Offset");
			ref ColumnData startSampleColumn = ref mColumnData[19];
			startSampleColumn = RepoDBConstants.GetColumnData(reader, "StartSample");

		}

		public void FillGroupElement(SqlDataReader reader, GroupAudioElement element)
		{

			FillAudioElement(reader, element);
			element.Offset = GetLong(reader, mColumnData[18].Index);
			// Track is filled from the Channel column.
			element.Track = GetInt(reader, mColumnData[21].Index);
			element.StartSample = GetLong(reader, mColumnData[19].Index);
			element.EndSample = GetLong(reader, mColumnData[20].Index);

		}

	}
}
