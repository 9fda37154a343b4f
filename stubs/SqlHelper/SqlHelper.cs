// Stand-in for the SqlHelper class of the data access application block, which can't be had here.
// It holds the one call the clip plugin makes: run a command (a stored procedure) inside a
// transaction through the real System.Data.SqlClient and hand back its reader.
using System.Data;
using System.Data.SqlClient;

public sealed class SqlHelper
{
	private SqlHelper()
	{
	}

	public static SqlDataReader ExecuteReader(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
	{
		SqlCommand command = new SqlCommand(commandText, transaction.Connection, transaction);
		command.CommandType = commandType;
		if (commandParameters != null)
			command.Parameters.AddRange(commandParameters);
		return command.ExecuteReader();
	}
}
