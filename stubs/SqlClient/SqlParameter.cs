// Stand-in for SQL Server's SqlParameter: an Npgsql parameter, named @name as in SQL Server.
using Npgsql;

namespace System.Data.SqlClient
{
    public class SqlParameter
    {
        internal readonly NpgsqlParameter Parameter;

        public SqlParameter(string parameterName, object value)
        {
            Parameter = new NpgsqlParameter(parameterName, value);
        }
    }
}
