/*
 * Loads an element group and its video and audio clips from the Solsavel database through stored
 * procedures, inside one read-committed transaction on a single reused connection. The public
 * lookup opens the transaction, reads the group row and closes that reader. It then calls the
 * video and audio loaders, which find the open transaction and join it instead of starting their
 * own. Whichever call got true from StartTransaction owns the transaction, and its finally block
 * commits or rolls it back, which also closes the connection. SQL and other failures are wrapped
 * in ElementGroupDataException, tagged with the failing method's name.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Renlerix.Solsavel.BackEnd.Database;
using Renlerix.Solsavel.Shared.RepositoryCommon;
using static Renlerix.Utility.TimeCode;
using Renlerix.Utility.Logging;

namespace iSQXClypsPlugin
{
    public class DatabaseInformationRetriever
    {
        #region constants

        /// <summary>
        /// The data source is filled in from DataSource each time a transaction opens, so a change
        /// takes effect on the next connection.
        /// </summary>
        private const string ConnectionStringFormat = "data source={0};initial catalog=Solsavel;user id=<user>;password=<password>;";
        private const string GetElementGroupByUserDefinedIdMethodName = "GetElementGroupByUserDefinedID";
        private const string GetGroupAudioElementsMethodName = "GetGroupAudioElements";
        private const string GetGroupVideoElementsMethodName = "GetGroupVideoElements";
        private const string StartTransactionMethodName = "StartTransaction";
        private const string EndTransactionMethodName = "EndTransaction";
        #endregion

        #region member variables
        private SqlTransaction mTransaction;
        /// <summary>
        /// One connection object serves every call. It gets a fresh connection string for each
        /// outermost transaction and is closed when that transaction ends or fails to start.
        /// </summary>
        private readonly SqlConnection mConnection = new SqlConnection();
        private string dataSource = "(local)";
        #endregion

        #region properties
        public string DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                // Null or empty values are ignored, so the server stays at the last valid value,
                // which starts as the local default instance.
                if (!String.IsNullOrEmpty(value))
                {
                    this.dataSource = value;
                }
            }
        }
        private string ConnectionString
        {
            get
            {
                string answer = string.Format(ConnectionStringFormat, this.DataSource);
                return answer;
            }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Returns null when the label matches no row; otherwise returns the group filled with its
        /// clips. The frame rate is passed on to the group reader.
        /// </summary>
        public ElementGroup GetElementGroupByUserDefinedId(string id, Renlerix.Utility.TimeCode.FrameRates frameRate)
        {
            bool success = true;
            bool autoInitiatedTransaction = false;
            SqlDataReader reader = null;
            try
            {
                autoInitiatedTransaction = StartTransaction();
                SqlParameter[] param = new SqlParameter[1];
                param[0] = new SqlParameter("@Label", SqlDbType.VarChar, 12);
                param[0].Value = id;
                // The label parameter is VarChar(12), so the parameter cuts a longer id to 12
                // characters.
                reader = SqlHelper.ExecuteReader(mTransaction, CommandType.StoredProcedure, "GetGroupFromLabel", param);
                ElementGroup group = new ElementGroup();
                if (!reader.HasRows)
                {
                    group = null;
                }
                else if (reader.Read())
                {
                    try
                    {
                        group = ReadElementGroupDetails(reader, frameRate);
                        // The reader must be closed before the clip loaders run. They execute new
                        // readers on the same connection, and that connection allows only one open
                        // reader because multiple active result sets are not enabled.
                        reader.Close();
                        GetGroupVideoElements(group);
                        GetGroupAudioElements(group);
                    }
                    catch (ArgumentException e)
                    {
                        Logger.LogWarning("database", "methodName", e.ToString());
                    }
                }
                else
                {
                    // Reached only when HasRows reported rows but Read found none.
                    throw new ElementGroupDataException(ElementGroupDataExceptionType.RecordNotFound);
                }
                return group;
            }
            catch (ElementGroupDataException e)
            {
                // Passes the data exception on without marking failure, so the finally block still
                // commits an owned transaction.
                throw e;
            }
            catch (SqlException e)
            {
                success = false;
                throw new ElementGroupDataException(e, GetElementGroupByUserDefinedIdMethodName);
            }
            catch (Exception e)
            {
                success = false;
                throw new ElementGroupDataException(e, GetElementGroupByUserDefinedIdMethodName);
            }
            finally
            {
                // Closing again does no harm when the reader was already closed after the group
                // row was read.
                if (reader != null)
                {
                    reader.Close();
                }
                if (autoInitiatedTransaction)
                {
                    EndTransaction(success);
                }
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Column readers are cached in static fields on first use. Each is built from the first
        /// reader it sees and is then shared by every instance.
        /// </summary>
        private static GroupReader mGroupReader;
        private static GroupVideoReader mGroupVideoReader;
        private static GroupAudioReader mGroupAudioReader;

        private static GroupAudioElement ReadGroupAudioElement(SqlDataReader reader)
        {
            if (mGroupAudioReader == null)
            {
                mGroupAudioReader = GroupAudioReader.CreateReader(reader);
            }
            GroupAudioElement element = new GroupAudioElement();
            mGroupAudioReader.FillGroupElement(reader, element);
            return element;
        }

        private static GroupVideoElement ReadGroupVideoElement(SqlDataReader reader)
        {
            if (mGroupVideoReader == null)
            {
                mGroupVideoReader = GroupVideoReader.CreateReader(reader);
            }
            GroupVideoElement element = new GroupVideoElement();
            mGroupVideoReader.FillGroupElement(reader, element);
            return element;
        }

        private static ElementGroup ReadElementGroupDetails(SqlDataReader reader, Renlerix.Utility.TimeCode.FrameRates frameRate)
        {
            if (mGroupReader == null)
            {
                mGroupReader = GroupReader.CreateReader(reader);
            }
            ElementGroup group = new ElementGroup();
            mGroupReader.FillGroup(reader, group, frameRate);
            return group;
        }

        /// <summary>
        /// Replaces the group's audio clip list with the rows from the audio stored procedure,
        /// whose name carries a 2 suffix, and marks each clip Loaded. It joins the caller's open
        /// transaction when there is one.
        /// </summary>
        private void GetGroupAudioElements(ElementGroup theGroup)
        {
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@id", SqlDbType.Int);
            param[0].Value = theGroup.ID;
            bool success = true;
            bool autoInitiatedTransaction = false;
            SqlDataReader reader = null;
            try
            {
                autoInitiatedTransaction = StartTransaction();
                reader = SqlHelper.ExecuteReader(mTransaction, CommandType.StoredProcedure, GetGroupAudioElementsMethodName + "2", param);
                // Clearing comes after a successful execute, so a failed query leaves the existing
                // clips in place.
                theGroup.ClearAudioClips();
                while (reader.Read())
                {
                    GroupAudioElement element = ReadGroupAudioElement(reader);
                    element.ElementState = GroupElementState.Loaded;
                    theGroup.AddAudioClip(element);
                }
            }
            catch (ArgumentException e)
            {
                throw e;
            }
            catch (ElementGroupDataException e)
            {
                throw e;
            }
            catch (SqlException e)
            {
                success = false;
                throw new ElementGroupDataException(e, GetGroupAudioElementsMethodName);
            }
            catch (Exception e)
            {
                success = false;
                throw new ElementGroupDataException(e, GetGroupAudioElementsMethodName);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (autoInitiatedTransaction)
                {
                    EndTransaction(success);
                }
            }
        }

        /// <summary>
        /// Same flow as the audio loader, but with the video procedure name, which has no suffix,
        /// and the video clip list.
        /// </summary>
        private void GetGroupVideoElements(ElementGroup theGroup)
        {
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter("@id", SqlDbType.Int);
            param[0].Value = theGroup.ID;
            bool success = true;
            bool autoInitiatedTransaction = false;
            SqlDataReader reader = null;
            try
            {
                autoInitiatedTransaction = StartTransaction();
                reader = SqlHelper.ExecuteReader(mTransaction, CommandType.StoredProcedure, GetGroupVideoElementsMethodName, param);
                theGroup.ClearVideoClips();
                while (reader.Read())
                {
                    GroupVideoElement element = ReadGroupVideoElement(reader);
                    element.ElementState = GroupElementState.Loaded;
                    theGroup.AddVideoClip(element);
                }
            }
            catch (ArgumentException e)
            {
                throw e;
            }
            catch (ElementGroupDataException e)
            {
                throw e;
            }
            catch (SqlException e)
            {
                success = false;
                throw new ElementGroupDataException(e, GetGroupVideoElementsMethodName);
            }
            catch (Exception e)
            {
                success = false;
                throw new ElementGroupDataException(e, GetGroupVideoElementsMethodName);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (autoInitiatedTransaction)
                {
                    EndTransaction(success);
                }
            }
        }

        /// <summary>
        /// Returns true only when it opened the connection and began a transaction, which tells the
        /// caller it must later call EndTransaction. False means a live transaction already exists.
        /// </summary>
        private bool StartTransaction()
        {
            bool ExceptionThrown = false;
            try
            {
                // After Commit or Rollback a SqlTransaction's Connection becomes null, so a
                // finished transaction counts as absent here and a new one is opened.
                if (mTransaction == null || mTransaction.Connection == null)
                {
                    mConnection.ConnectionString = this.ConnectionString;
                    mConnection.Open();
                    mTransaction = mConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                    return true;
                }
                return false;
            }
            catch (SqlException e)
            {
                ExceptionThrown = true;
                throw new ElementGroupDataException(e, StartTransactionMethodName);
            }
            catch (Exception e)
            {
                ExceptionThrown = true;
                throw new ElementGroupDataException(e, StartTransactionMethodName);
            }
            finally
            {
                // On failure the connection is closed so that a later call can open it again.
                if (ExceptionThrown && mConnection != null)
                {
                    mConnection.Close();
                }
            }
        }

        /// <summary>
        /// Commits on success and rolls back otherwise. It then always closes the shared
        /// connection, even when completing the transaction throws.
        /// </summary>
        private void EndTransaction(bool successful)
        {
            try
            {
                if (successful)
                {
                    mTransaction.Commit();
                }
                else
                {
                    mTransaction.Rollback();
                }
            }
            catch (SqlException e)
            {
                throw new ElementGroupDataException(e, EndTransactionMethodName);
            }
            catch (Exception e)
            {
                throw new ElementGroupDataException(e, EndTransactionMethodName);
            }
            finally
            {
                mConnection.Close();
            }
        }
        #endregion
    }
}
