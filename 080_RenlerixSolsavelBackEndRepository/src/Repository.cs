using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Renlerix.Solsavel.BackEnd.Database;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using static Renlerix.Utility.TimeCode;

namespace Renlerix.Solsavel.BackEnd.Repository
{
	/// <summary>
	/// The clip database (SQL Server, catalog Solsavel) behind the remoted "Reader" and "Writer":
	/// each call runs one of 031's stored procedures through SqlHelper and fills the items with
	/// 031's readers. A database that can't be reached gives SystemUnavailable; an empty result
	/// gives NotFound.
	/// </summary>
	public class Repository : MarshalByRefObject, IRepositoryReader, IRepositoryWriter
	{
		public static string ConnectionString = "";
		private static string mFailoverConnectionString = "";
		private static int mConnectionTimeout = 15;

		public static void SetRepositoryDatabases(string primary, string failover)
		{
			ConnectionString = primary ?? "";
			mFailoverConnectionString = failover ?? "";
		}

		public static void SetConnectionTimeout(int timeOutValue)
		{
			mConnectionTimeout = timeOutValue;
		}

		private delegate bool ReadRow(IDataReader reader);

		private static SqlConnection Open()
		{
			try
			{
				return Open(ConnectionString);
			}
			catch (Exception)
			{
				if (mFailoverConnectionString.Length == 0)
					throw;
				return Open(mFailoverConnectionString);
			}
		}

		private static SqlConnection Open(string connectionString)
		{
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(connectionString);
			builder.ConnectTimeout = mConnectionTimeout;
			SqlConnection connection = new SqlConnection(builder.ConnectionString);
			connection.Open();
			return connection;
		}

		private static SqlParameter P(string name, object value)
		{
			return new SqlParameter("@" + name, value ?? DBNull.Value);
		}

		/// <summary>
		/// Runs the procedure and hands each row to readRow until it returns false; NotFound when
		/// there is no row.
		/// </summary>
		private static RepositoryReaderResult Read(string procedure, ReadRow readRow, params SqlParameter[] parameters)
		{
			SqlConnection connection;
			try
			{
				connection = Open();
			}
			catch (Exception)
			{
				return RepositoryReaderResult.SystemUnavailable;
			}
			try
			{
				using (connection)
				using (SqlTransaction transaction = connection.BeginTransaction())
				{
					bool any = false;
					using (SqlDataReader reader = SqlHelper.ExecuteReader(transaction, CommandType.StoredProcedure, procedure, parameters))
						while (reader.Read())
						{
							any = true;
							if (!readRow(reader))
								break;
						}
					transaction.Commit();
					return any ? RepositoryReaderResult.Success : RepositoryReaderResult.NotFound;
				}
			}
			catch (SqlException)
			{
				return RepositoryReaderResult.DatabaseError;
			}
		}

		private static RepositoryWriterResult Write(string procedure, params SqlParameter[] parameters)
		{
			SqlConnection connection;
			try
			{
				connection = Open();
			}
			catch (Exception)
			{
				return RepositoryWriterResult.SystemUnavailable;
			}
			try
			{
				using (connection)
				using (SqlTransaction transaction = connection.BeginTransaction())
				{
					SqlHelper.ExecuteReader(transaction, CommandType.StoredProcedure, procedure, parameters).Close();
					transaction.Commit();
				}
				RepositoryMonitor.Instance.Notify(new RepositoryChangeArg(RepositoryMonitor.Instance));
				return RepositoryWriterResult.Success;
			}
			catch (SqlException)
			{
				return RepositoryWriterResult.DatabaseError;
			}
		}

		#region IRepositoryReader

		public RepositoryReaderResult GetNumGroupsForAudio(AudioElement e, ref int numGroups)
		{
			int n = 0;
			RepositoryReaderResult result = Read(RepoDBConstants.GetNumGroupsForAudio, r => { n = Convert.ToInt32(r[RepoDBConstants.NumGroups]); return false; }, P(RepoDBConstants.Identifier, e.Identifier));
			numGroups = n;
			return result;
		}

		public RepositoryReaderResult GetNumGroupsForVideo(VideoElement e, ref int numGroups)
		{
			int n = 0;
			RepositoryReaderResult result = Read(RepoDBConstants.GetNumGroupsForVideo, r => { n = Convert.ToInt32(r[RepoDBConstants.NumGroups]); return false; }, P(RepoDBConstants.Identifier, e.Identifier));
			numGroups = n;
			return result;
		}

		public RepositoryReaderResult GetElementGroups(ref ArrayList theGroups, bool getDetails, FrameRates frameRate)
		{
			ArrayList groups = new ArrayList();
			RepositoryReaderResult result = Read(RepoDBConstants.GetAllGroups, r => { groups.Add(FillGroup(r, frameRate)); return true; });
			if (result == RepositoryReaderResult.Success && getDetails)
				for (int i = 0; i < groups.Count; i++)
				{
					ElementGroup g = (ElementGroup)groups[i];
					GetGroupDetails(ref g, frameRate);
				}
			theGroups = groups;
			return result == RepositoryReaderResult.NotFound ? RepositoryReaderResult.Success : result;
		}

		public RepositoryReaderResult GetAudioElements(ref ArrayList theElements)
		{
			ArrayList list = new ArrayList();
			RepositoryReaderResult result = Read(RepoDBConstants.GetAudioElements, r => { list.Add(FillAudio(r)); return true; });
			theElements = list;
			return result == RepositoryReaderResult.NotFound ? RepositoryReaderResult.Success : result;
		}

		public RepositoryReaderResult GetVideoElements(ref ArrayList theElements)
		{
			ArrayList list = new ArrayList();
			RepositoryReaderResult result = Read(RepoDBConstants.GetVideoElements, r => { list.Add(FillVideo(r)); return true; });
			theElements = list;
			return result == RepositoryReaderResult.NotFound ? RepositoryReaderResult.Success : result;
		}

		/// <summary>
		/// Adds the group's video and audio elements.
		/// </summary>
		public RepositoryReaderResult GetGroupDetails(ref ElementGroup theGroup, FrameRates frameRate)
		{
			ElementGroup group = theGroup;
			group.ClearVideoClips();
			group.ClearAudioClips();
			RepositoryReaderResult result = Read(RepoDBConstants.GetGroupVideoElements, r =>
			{
				GroupVideoElement v = new GroupVideoElement();
				GroupVideoReader.CreateReader((System.Data.Common.DbDataReader)r).FillGroupElement((System.Data.Common.DbDataReader)r, v);
				group.AddVideoClip(v);
				return true;
			}, P(RepoDBConstants.GroupID, group.ID));
			if (result != RepositoryReaderResult.Success && result != RepositoryReaderResult.NotFound)
				return result;
			result = Read(RepoDBConstants.GetGroupAudioElements, r =>
			{
				GroupAudioElement a = new GroupAudioElement();
				GroupAudioReader.CreateReader((System.Data.Common.DbDataReader)r).FillGroupElement((System.Data.Common.DbDataReader)r, a);
				group.AddAudioClip(a);
				return true;
			}, P(RepoDBConstants.GroupID, group.ID));
			return result == RepositoryReaderResult.NotFound ? RepositoryReaderResult.Success : result;
		}

		public RepositoryReaderResult GetGroupByUserDefinedID(ref ElementGroup theGroup, string theID, FrameRates frameRate)
		{
			return ReadGroup(ref theGroup, RepoDBConstants.GetGroupFromUserDefinedID, P("Label", theID), frameRate);
		}

		public RepositoryReaderResult GetGroupByGuid(ref ElementGroup theGroup, string theGuid, FrameRates frameRate)
		{
			return ReadGroup(ref theGroup, RepoDBConstants.GetGroupFromGUID, P(RepoDBConstants.Identifier, theGuid), frameRate);
		}

		public RepositoryReaderResult GetAudioElementByGuid(ref AudioElement theElement, string theGuid)
		{
			AudioElement found = null;
			RepositoryReaderResult result = Read(RepoDBConstants.GetAudioFromGUID, r => { found = FillAudio(r); return false; }, P(RepoDBConstants.Identifier, theGuid));
			if (found != null)
				theElement = found;
			return result;
		}

		public RepositoryReaderResult GetVideoElementByGuid(ref VideoElement theElement, string theGuid)
		{
			VideoElement found = null;
			RepositoryReaderResult result = Read(RepoDBConstants.GetVideoFromGUID, r => { found = FillVideo(r); return false; }, P(RepoDBConstants.Identifier, theGuid));
			if (found != null)
				theElement = found;
			return result;
		}

		public RepositoryReaderResult IsVideoElementInUse(VideoElement theElement)
		{
			int n = 0;
			RepositoryReaderResult result = GetNumGroupsForVideo(theElement, ref n);
			return result != RepositoryReaderResult.Success ? result : n > 0 ? RepositoryReaderResult.FileInUse : RepositoryReaderResult.FileNotInUse;
		}

		public RepositoryReaderResult IsAudioElementInUse(AudioElement theElement)
		{
			int n = 0;
			RepositoryReaderResult result = GetNumGroupsForAudio(theElement, ref n);
			return result != RepositoryReaderResult.Success ? result : n > 0 ? RepositoryReaderResult.FileInUse : RepositoryReaderResult.FileNotInUse;
		}

		public RepositoryReaderResult GetGroupIdListFifo(ref ArrayList idList)
		{
			ArrayList list = new ArrayList();
			RepositoryReaderResult result = Read(RepoDBConstants.GetIdListFifo, r => { list.Add(r[RepoDBConstants.Identifier].ToString()); return true; });
			idList = list;
			return result == RepositoryReaderResult.NotFound ? RepositoryReaderResult.Success : result;
		}

		public RepositoryReaderResult GetElementGroupTransactionCount(ref int count)
		{
			int n = 0;
			RepositoryReaderResult result = Read(RepoDBConstants.GetElementGroupTransactionCount, r => { n = Convert.ToInt32(r[0]); return false; });
			count = n;
			return result;
		}

		private RepositoryReaderResult ReadGroup(ref ElementGroup theGroup, string procedure, SqlParameter key, FrameRates frameRate)
		{
			ElementGroup found = null;
			RepositoryReaderResult result = Read(procedure, r => { found = FillGroup(r, frameRate); return false; }, key);
			if (result != RepositoryReaderResult.Success)
				return result;
			result = GetGroupDetails(ref found, frameRate);
			if (result == RepositoryReaderResult.Success)
				theGroup = found;
			return result;
		}

		private static ElementGroup FillGroup(IDataReader r, FrameRates frameRate)
		{
			ElementGroup group = new ElementGroup();
			GroupReader.CreateReader((System.Data.Common.DbDataReader)r).FillGroup((System.Data.Common.DbDataReader)r, group, frameRate);
			return group;
		}

		private static AudioElement FillAudio(IDataReader r)
		{
			AudioElement element = new AudioElement();
			AudioElementReader.CreateReader((System.Data.Common.DbDataReader)r).FillAudioElement((System.Data.Common.DbDataReader)r, element);
			return element;
		}

		private static VideoElement FillVideo(IDataReader r)
		{
			VideoElement element = new VideoElement();
			VideoElementReader.CreateReader((System.Data.Common.DbDataReader)r).FillVideoElement((System.Data.Common.DbDataReader)r, element);
			return element;
		}

		#endregion

		#region IRepositoryWriter

		private static SqlParameter[] Item(BasicItem item, params SqlParameter[] more)
		{
			ArrayList list = new ArrayList();
			list.Add(P(RepoDBConstants.Identifier, item.Identifier));
			list.Add(P(RepoDBConstants.Name, item.Name));
			list.Add(P(RepoDBConstants.SystemID, item.SystemID));
			list.AddRange(more);
			return (SqlParameter[])list.ToArray(typeof(SqlParameter));
		}

		public RepositoryWriterResult SaveAudioElement(ref AudioElement theElement)
		{
			return Write(RepoDBConstants.InsertAudio, Item(theElement, P(RepoDBConstants.Filename, theElement.Filename), P(RepoDBConstants.NumSamples, theElement.Samples)));
		}

		public RepositoryWriterResult SaveVideoElement(ref VideoElement theElement)
		{
			return Write(RepoDBConstants.InsertVideo, Item(theElement, P(RepoDBConstants.Filename, theElement.Filename), P(RepoDBConstants.Frames, theElement.Frames)));
		}

		public RepositoryWriterResult SaveElementGroup(ref ElementGroup theGroup)
		{
			return Write(theGroup.ID > 0 ? RepoDBConstants.UpdateElementGroup : RepoDBConstants.CreateGroup, Item(theGroup, P("Label", theGroup.Label)));
		}

		public RepositoryWriterResult SaveCopiedElementGroup(ref ElementGroup theGroup, ElementGroup previousVersion)
		{
			return Write(RepoDBConstants.InsertCopiedDublin, Item(theGroup, P("Label", theGroup.Label)));
		}

		public RepositoryWriterResult DeleteElementGroup(ElementGroup theGroup)
		{
			return Write(RepoDBConstants.DeleteGroup, P(RepoDBConstants.GroupID, theGroup.ID));
		}

		public RepositoryWriterResult DeleteAudioElement(AudioElement theElement)
		{
			return Write(RepoDBConstants.DeleteAudioElement, P(RepoDBConstants.AudioElementID, theElement.ID));
		}

		public RepositoryWriterResult RemoveAudioElementFromGroup(ElementGroup theGroup, GroupAudioElement theElement)
		{
			return Write(RepoDBConstants.RemoveAudioFromGroup, P(RepoDBConstants.GroupID, theGroup.ID), P(RepoDBConstants.AudioElementID, theElement.ID));
		}

		public RepositoryWriterResult DeleteVideoElement(VideoElement theElement)
		{
			return Write(RepoDBConstants.DeleteVideoElement, P(RepoDBConstants.VideoElementID, theElement.ID));
		}

		public RepositoryWriterResult RemoveVideoElementFromGroup(ElementGroup theGroup, GroupVideoElement theElement)
		{
			return Write(RepoDBConstants.RemoveVideoFromGroup, P(RepoDBConstants.GroupID, theGroup.ID), P(RepoDBConstants.VideoElementID, theElement.ID));
		}

		#endregion
	}
}
