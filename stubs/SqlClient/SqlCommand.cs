// Stand-in for SQL Server's SqlCommand: runs its text through an Npgsql command.
using Npgsql;

namespace System.Data.SqlClient
{
    public class SqlCommand
    {
        internal readonly NpgsqlCommand Command = new NpgsqlCommand();
        SqlConnection connection;

        public SqlCommand()
        {
            Parameters = new SqlParameterCollection(Command.Parameters);
        }

        public SqlConnection Connection
        {
            get { return connection; }
            // Setting null throws a NullReferenceException here, because value.Connection is read.
            // The System.Data.SqlClient SqlCommand accepts a null connection.
            set { connection = value; Command.Connection = value.Connection; }
        }

        public string CommandText
        {
            get { return Command.CommandText; }
            set { Command.CommandText = value; }
        }

        public SqlParameterCollection Parameters { get; }

        public int ExecuteNonQuery()
        {
            return Command.ExecuteNonQuery();
        }
    }
}
