/*
 * Serves clip reads and writes against SQL Server by calling stored procedures. Open picks a
 * connection, trying the primary string first and then the failover one. Read runs a procedure
 * inside a transaction, passes each row to a callback and turns the outcome into a reader result.
 * Write runs one or more steps in one transaction and tells RepositoryMonitor once the work is
 * committed. The public methods only build SqlParameter arrays and callbacks around these helpers.
 * Every instance shares the static connection strings and timeout, so these should be set through
 * the static setters before the first call.
 */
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
		/// <summary>
		/// Shared by every instance; Open reads it again on each call, so a change takes effect at
		/// the next read or write.
		/// </summary>
		public static string ConnectionString = "";
		/// <summary>
		/// When this string is empty, Open rethrows the primary's failure instead of trying again.
		/// </summary>
		private static string mFailoverConnectionString = "";
		/// <summary>
		/// Seconds, as SqlConnectionStringBuilder.ConnectTimeout takes them; applied to both
		/// strings, replacing any timeout they carry.
		/// </summary>
		private static int mConnectionTimeout = 15;

		/// <summary>
		/// A null becomes "", so Open's Length check never meets a null failover string.
		/// </summary>
		public static void SetRepositoryDatabases(string primary, string failover)
		{
			ConnectionString = primary ?? "";
			mFailoverConnectionString = failover ?? "";
		}

		/// <summary>
		/// Not checked here; the value goes into the connection string at the next Open.
		/// </summary>
		public static void SetConnectionTimeout(int timeOutValue)
		{
			mConnectionTimeout = timeOutValue;
		}

		/// <summary>
		/// Gets the reader sitting on the current row; returns true to go on to the next row, false
		/// to stop reading.
		/// </summary>
		private delegate bool ReadRow(IDataReader reader);

		/// <summary>
		/// Nothing is remembered between calls: each call tries the primary first, so after a
		/// failover every call pays the primary's timeout again. If the failover also fails, its
		/// exception reaches Read or Write, which turn it into SystemUnavailable.
		/// </summary>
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

		/// <summary>
		/// A malformed string throws here, in the builder; Read and Write report that as
		/// SystemUnavailable too.
		/// </summary>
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
			// Opening sits in its own try so that any failure to connect counts as
			// SystemUnavailable, while the second try catches only SqlException; other exceptions,
			// such as a bad cast in a callback, go on to the caller.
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
				// If anything throws before Commit, the transaction is disposed without being
				// committed, so its work is rolled back.
				using (connection)
				using (SqlTransaction transaction = connection.BeginTransaction())
				{
					// Set before the callback runs, so a callback that stops at the first row
					// still gives Success.
					bool any = false;
					using (SqlDataReader reader = SqlHelper.ExecuteReader(transaction, CommandType.StoredProcedure, procedure, parameters))
						while (reader.Read())
						{
							any = true;
							if (!readRow(reader))
								break;
						}
					// The reader's using has closed by this point; the connection can't run the
					// commit while a reader is still open on it.
					transaction.Commit();
					// Example: a procedure that returns no rows gives NotFound; the list readers
					// below turn that into Success with an empty list.
					return any ? RepositoryReaderResult.Success : RepositoryReaderResult.NotFound;
				}
			}
			catch (SqlException e)
			{
				// Class 20 and up: the connection broke (a pooled one to a stopped server).
				return e.Class >= 20 ? RepositoryReaderResult.SystemUnavailable : RepositoryReaderResult.DatabaseError;
			}
		}

		/// <summary>
		/// The steps get the open transaction and must run every command on it for the work to be
		/// part of the commit.
		/// </summary>
		private delegate void WriteSteps(SqlTransaction transaction);

		/// <summary>
		/// Runs the steps in one transaction; the monitor's listeners hear of a change that was
		/// committed.
		/// </summary>
		private static RepositoryWriterResult Write(WriteSteps steps)
		{
			// Same split as in Read: failing to connect gives SystemUnavailable, and only
			// SqlException is caught after that.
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
					// A step that throws skips Commit, and disposing the transaction rolls back
					// what the earlier steps did.
					steps(transaction);
					transaction.Commit();
				}
				// One notice for each Write, however many procedures the steps ran; for example, a
				// group saved with ten elements raises a single notice.
				RepositoryMonitor.Instance.Notify(new RepositoryChangeArg(RepositoryMonitor.Instance));
				return RepositoryWriterResult.Success;
			}
			catch (SqlException e)
			{
				return e.Class >= 20 ? RepositoryWriterResult.SystemUnavailable : RepositoryWriterResult.DatabaseError;
			}
		}

		/// <summary>
		/// Any row the procedure returns is thrown away; only success or failure is reported.
		/// </summary>
		private static RepositoryWriterResult Write(string procedure, params SqlParameter[] parameters)
		{
			return Write(delegate(SqlTransaction transaction) { Run(transaction, procedure, parameters); });
		}

		/// <summary>
		/// Runs the procedure and gives the first value of its first row (the ID of an item it
		/// made), or 0 when it gives no row.
		/// </summary>
		private static int Run(SqlTransaction transaction, string procedure, params SqlParameter[] parameters)
		{
			// Reads only the first row, and disposes the reader before returning, which lets
			// SaveGroup run one Run after another on the same transaction.
			using (SqlDataReader reader = SqlHelper.ExecuteReader(transaction, CommandType.StoredProcedure, procedure, parameters))
				return reader.Read() ? Convert.ToInt32(reader[0]) : 0;
		}

		#region IRepositoryReader

		/// <summary>
		/// The callback stops after the first row. numGroups is always assigned, so NotFound or an
		/// error leaves it at 0.
		/// </summary>
		public RepositoryReaderResult GetNumGroupsForAudio(AudioElement e, ref int numGroups)
		{
			int n = 0;
			RepositoryReaderResult result = Read(RepoDBConstants.GetNumGroupsForAudio, r => { n = Convert.ToInt32(r[RepoDBConstants.NumGroups]); return false; }, P(RepoDBConstants.AudioElementID, e.ID));
			numGroups = n;
			return result;
		}

		public RepositoryReaderResult GetNumGroupsForVideo(VideoElement e, ref int numGroups)
		{
			int n = 0;
			RepositoryReaderResult result = Read(RepoDBConstants.GetNumGroupsForVideo, r => { n = Convert.ToInt32(r[RepoDBConstants.NumGroups]); return false; }, P(RepoDBConstants.VideoElementID, e.ID));
			numGroups = n;
			return result;
		}

		/// <summary>
		/// The group list is read and its connection closed before any details are fetched; each
		/// GetGroupDetails call then opens a connection of its own.
		/// </summary>
		public RepositoryReaderResult GetElementGroups(ref ArrayList theGroups, bool getDetails, FrameRates frameRate)
		{
			ArrayList groups = new ArrayList();
			RepositoryReaderResult result = Read(RepoDBConstants.GetAllGroups, r => { groups.Add(FillGroup(r, frameRate)); return true; });
			if (result == RepositoryReaderResult.Success && getDetails)
				for (int i = 0; i < groups.Count; i++)
				{
					// GetGroupDetails fills the object it is given, so the group held in the list
					// gets its clips through g.
					ElementGroup g = (ElementGroup)groups[i];
					GetGroupDetails(ref g, frameRate);
				}
			theGroups = groups;
			// An empty table gives Success with an empty list; errors come back as they are, with
			// the list assigned either way.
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
			// Works on the object passed in and never replaces it. Clearing first means that
			// calling again doesn't add the clips twice.
			ElementGroup group = theGroup;
			group.ClearVideoClips();
			group.ClearAudioClips();
			RepositoryReaderResult result = Read(RepoDBConstants.GetGroupVideoElements, r =>
			{
				GroupVideoElement v = new GroupVideoElement();
				// The cast holds because Read always passes in a SqlDataReader.
				GroupVideoReader.CreateReader((System.Data.Common.DbDataReader)r).FillGroupElement((System.Data.Common.DbDataReader)r, v);
				// Marks each element as read from the database; SaveGroup chooses its procedure by
				// this state.
				v.ElementState = GroupElementState.Loaded;
				group.AddVideoClip(v);
				return true;
			}, P("id", group.ID));
			// After a video failure the audio isn't read: the group keeps the video clips loaded
			// so far and has no audio.
			if (result != RepositoryReaderResult.Success && result != RepositoryReaderResult.NotFound)
				return result;
			result = Read(RepoDBConstants.GetGroupAudioElements, r =>
			{
				GroupAudioElement a = new GroupAudioElement();
				GroupAudioReader.CreateReader((System.Data.Common.DbDataReader)r).FillGroupElement((System.Data.Common.DbDataReader)r, a);
				a.ElementState = GroupElementState.Loaded;
				group.AddAudioClip(a);
				return true;
			}, P("id", group.ID));
			// A group with no audio, or with no elements at all, still gives Success.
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

		/// <summary>
		/// The caller's element is replaced only when a row arrives; on NotFound or an error it
		/// stays as it was.
		/// </summary>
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

		/// <summary>
		/// Example: the count read is 2, giving FileInUse; a count of 0 gives FileNotInUse.
		/// NotFound or an error from the count is returned as it is.
		/// </summary>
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

		/// <summary>
		/// The IDs come in the order the procedure returns them, each Identifier value turned into
		/// a string.
		/// </summary>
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
			// Takes the first column of the first row, whatever its name.
			RepositoryReaderResult result = Read(RepoDBConstants.GetElementGroupTransactionCount, r => { n = Convert.ToInt32(r[0]); return false; });
			count = n;
			return result;
		}

		/// <summary>
		/// Runs in two phases, the group row and then its elements. theGroup is replaced only when
		/// both succeed, and a NotFound from the first phase is returned as it is.
		/// </summary>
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

		/// <summary>
		/// Puts the four descriptive columns every item has first, then appends the caller's extra
		/// parameters in the order given.
		/// </summary>
		private static SqlParameter[] Item(BasicItem item, params SqlParameter[] more)
		{
			ArrayList list = new ArrayList();
			list.Add(P(RepoDBConstants.Name, item.Name));
			list.Add(P(RepoDBConstants.Description, item.Description));
			list.Add(P(RepoDBConstants.User, item.UserName));
			list.Add(P(RepoDBConstants.SystemID, item.SystemID));
			list.AddRange(more);
			return (SqlParameter[])list.ToArray(typeof(SqlParameter));
		}

		private static SqlParameter[] Video(VideoElement e)
		{
			return Item(e, P(RepoDBConstants.Identifier, e.Identifier), P(RepoDBConstants.Filename, e.Filename),
				P(RepoDBConstants.Frames, e.Frames), P(RepoDBConstants.Width, e.Width), P(RepoDBConstants.Height, e.Height),
				P(RepoDBConstants.RegionX, e.X), P(RepoDBConstants.RegionY, e.Y), P(RepoDBConstants.Icon, e.Thumbnail),
				P(RepoDBConstants.ThumbFrame, e.ThumbFrame), P(RepoDBConstants.MediaTypeID, e.MediaType.MOID),
				P(RepoDBConstants.MediaTypeName, e.MediaType.MOName), P(RepoDBConstants.ElementContentGuid, VideoElementReader.GetElementContentGuid(e)),
				P(RepoDBConstants.DefaultChannel, e.DefaultTrack), P(RepoDBConstants.FrameRate, GetFrameRateAsDouble(e.FrameRate)),
				P(RepoDBConstants.IsProgressive, e.IsProgressive));
		}

		private static SqlParameter[] Audio(AudioElement e)
		{
			return Item(e, P(RepoDBConstants.Identifier, e.Identifier), P(RepoDBConstants.Filename, e.Filename),
				P(RepoDBConstants.DefaultChannel, e.DefaultTrack), P(RepoDBConstants.NumTracks, e.Tracks),
				P(RepoDBConstants.NumSamples, e.Samples), P(RepoDBConstants.SamplesPerSecond, e.SamplesPerSecond),
				P(RepoDBConstants.SampleWidth, e.SampleWidth), P(RepoDBConstants.MediaTypeID, e.MediaType.MOID),
				P(RepoDBConstants.MediaTypeName, e.MediaType.MOName));
		}

		/// <summary>
		/// Order of the result: the common Item columns, then keys, then the group's own columns.
		/// </summary>
		private static SqlParameter[] Group(ElementGroup g, params SqlParameter[] keys)
		{
			ArrayList list = new ArrayList(keys);
			list.AddRange(new SqlParameter[] { P(RepoDBConstants.UserDefinedID, g.Label), P(RepoDBConstants.ExpirationDate, g.ExpirationDate),
				P(RepoDBConstants.LoopEnabled, g.LoopEnabled), P(RepoDBConstants.LoopInFrame, g.LoopInFrame()),
				P(RepoDBConstants.LoopOutFrame, g.LoopOutFrame()), P(RepoDBConstants.NumLoops, g.NumLoopIterations),
				P(RepoDBConstants.FirstFrameOnCue, g.ShowFirstFrameOnCue), P(RepoDBConstants.IDOnCueFrame, g.ShowIDOnCue),
				P(RepoDBConstants.Icon, g.Thumbnail), P(RepoDBConstants.ThumbFrame, g.ThumbFrame), P(RepoDBConstants.AudioPreset, g.AudioPreset),
				P(RepoDBConstants.VideoPreset, g.VideoPreset), P(RepoDBConstants.CamioVirtualChannel, g.CamioVirtualChannel) });
			return Item(g, (SqlParameter[])list.ToArray(typeof(SqlParameter)));
		}

		/// <summary>
		/// A new element is inserted and gets its ID once the save is committed; a saved one has
		/// its descriptive data updated.
		/// </summary>
		private static RepositoryWriterResult SaveElement(Element element, string insert, SqlParameter[] columns)
		{
			int id = 0;
			RepositoryWriterResult result = Write(delegate(SqlTransaction transaction)
			{
				// A saved element gets only its descriptive columns rewritten through
				// UpdateDublinData; the columns argument is used only to insert a new element.
				if (element.IsPersisted)
					Run(transaction, RepoDBConstants.UpdateDublinData, Item(element, P(RepoDBConstants.Identifier, element.Identifier)));
				else
					id = Run(transaction, insert, columns);
			});
			// id is set only by the insert branch, and is copied onto the element only when the
			// transaction committed.
			if (result == RepositoryWriterResult.Success && !element.IsPersisted)
				element.ID = id;
			return result;
		}

		/// <summary>
		/// theElement is never reassigned; the new ID, if any, is set on the caller's own object.
		/// </summary>
		public RepositoryWriterResult SaveAudioElement(ref AudioElement theElement)
		{
			return SaveElement(theElement, RepoDBConstants.InsertAudio, Audio(theElement));
		}

		public RepositoryWriterResult SaveVideoElement(ref VideoElement theElement)
		{
			return SaveElement(theElement, RepoDBConstants.InsertVideo, Video(theElement));
		}

		/// <summary>
		/// Saves the group with its elements in one transaction: new elements are inserted, added
		/// ones put in the group, loaded ones updated there, removed ones taken out. A group it
		/// replaces is deleted in the same transaction. The caller gets the saved copy, with its
		/// IDs, only when the save is committed.
		/// </summary>
		private static RepositoryWriterResult SaveGroup(ref ElementGroup theGroup, ElementGroup replaced, string insert, params SqlParameter[] keys)
		{
			// The steps set IDs and states on this copy; if the transaction rolls back, the
			// caller's group never receives them.
			ElementGroup group = new ElementGroup(theGroup);
			RepositoryWriterResult result = Write(delegate(SqlTransaction transaction)
			{
				// The old version is deleted inside the same transaction, so a failure in a later
				// step leaves it in place.
				if (replaced != null)
					Run(transaction, RepoDBConstants.DeleteGroup, P(RepoDBConstants.GroupID, replaced.ID));
				// Taken before the insert sets group.ID, so every element of a new group is linked
				// with an Add procedure, never an Update one.
				bool existing = group.IsPersisted;
				if (existing)
					Run(transaction, RepoDBConstants.UpdateElementGroup, Group(group, P(RepoDBConstants.GroupID, group.ID)));
				else
					group.ID = Run(transaction, insert, Group(group, keys));
				foreach (GroupVideoElement v in group.VideoElements)
				{
					// A removed element is unlinked and skipped, and its state is left as it is.
					if (v.ElementState == GroupElementState.Removed)
					{
						Run(transaction, RepoDBConstants.RemoveVideoFromGroup, P(RepoDBConstants.GroupID, group.ID), P(RepoDBConstants.VideoElementID, v.ID));
						continue;
					}
					// An element not yet stored is inserted first, so the link row below has its
					// ID.
					if (!v.IsPersisted)
						v.ID = Run(transaction, RepoDBConstants.InsertVideo, Video(v));
					// Example: in a saved group, an Active clip is updated through
					// UpdateGroupVideo; in a new group, or in any other state, the clip is linked
					// through AddVideoToGroup.
					Run(transaction, existing && v.ElementState == GroupElementState.Active ? RepoDBConstants.UpdateGroupVideo : RepoDBConstants.AddVideoToGroup,
						P(RepoDBConstants.GroupID, group.ID), P(RepoDBConstants.VideoElementID, v.ID), P(RepoDBConstants.StartFrame, v.StartFrame),
						P(RepoDBConstants.EndFrame, v.EndFrame), P(RepoDBConstants.UseKey, v.UseKey), P(RepoDBConstants.HoldLastFrame, v.HoldLastFrame),
						P(RepoDBConstants.PrimaryVideo, v.PrimaryVideo), P(RepoDBConstants.GroupWidth, v.GroupWidth), P(RepoDBConstants.GroupHeight, v.GroupHeight),
						P(RepoDBConstants.GroupX, v.GroupX), P(RepoDBConstants.GroupY, v.GroupY), P(RepoDBConstants.Offset, v.Offset), P(RepoDBConstants.Channel, v.Track));
					// Marked Active so that saving this copy again updates the link instead of
					// adding it a second time.
					v.ElementState = GroupElementState.Active;
				}
				foreach (GroupAudioElement a in group.AudioElements)
				{
					if (a.ElementState == GroupElementState.Removed)
					{
						Run(transaction, RepoDBConstants.RemoveAudioFromGroup, P(RepoDBConstants.GroupID, group.ID), P(RepoDBConstants.AudioElementID, a.ID));
						continue;
					}
					if (!a.IsPersisted)
						a.ID = Run(transaction, RepoDBConstants.InsertAudio, Audio(a));
					// For audio, a Mute element also counts as already linked to a saved group.
					Run(transaction, existing && (a.ElementState == GroupElementState.Active || a.ElementState == GroupElementState.Mute) ? RepoDBConstants.UpdateGroupAudio : RepoDBConstants.AddAudioToGroup,
						P(RepoDBConstants.GroupID, group.ID), P(RepoDBConstants.AudioElementID, a.ID), P(RepoDBConstants.Offset, a.Offset),
						P(RepoDBConstants.StartSample, a.StartSample), P(RepoDBConstants.EndSample, a.EndSample), P(RepoDBConstants.Channel, a.Track));
					// Mute is kept, so a muted track stays muted after the save.
					if (a.ElementState != GroupElementState.Mute)
						a.ElementState = GroupElementState.Active;
				}
			});
			if (result == RepositoryWriterResult.Success)
			{
				// Saved runs on the copy before it goes back to the caller, and only after a
				// committed transaction.
				group.Saved();
				theGroup = group;
			}
			return result;
		}

		public RepositoryWriterResult SaveElementGroup(ref ElementGroup theGroup)
		{
			// The Identifier key goes only to the insert procedure; a saved group is updated by
			// its ID instead.
			return SaveGroup(ref theGroup, null, RepoDBConstants.CreateGroup, P(RepoDBConstants.Identifier, theGroup.Identifier));
		}

		/// <summary>
		/// A group copied from another system keeps its GUID and its dates, and replaces its
		/// previous version, if any.
		/// </summary>
		public RepositoryWriterResult SaveCopiedElementGroup(ref ElementGroup theGroup, ElementGroup previousVersion)
		{
			// With no previous version nothing is deleted; the identifier and both dates reach
			// only the insert procedure.
			return SaveGroup(ref theGroup, previousVersion, RepoDBConstants.InsertCopiedDublin, P(RepoDBConstants.Identifier, theGroup.Identifier),
				P(RepoDBConstants.DateCreated, theGroup.DateCreated), P(RepoDBConstants.DateModified, theGroup.DateModified));
		}

		/// <summary>
		/// The number of rows affected isn't checked, so an ID that matches nothing still gives
		/// Success unless the procedure raises an error.
		/// </summary>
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
