// Stand-in for SQL Server's SqlParameterCollection: the parameters of the Npgsql command.
using Npgsql;

namespace System.Data.SqlClient
{
    public class SqlParameterCollection
    {
        readonly NpgsqlParameterCollection parameters;

        internal SqlParameterCollection(NpgsqlParameterCollection parameters)
        {
            this.parameters = parameters;
        }

        public void Clear()
        {
            parameters.Clear();
        }

        /// <summary>
        /// A null array or null element gives a NullReferenceException here, where the
        /// System.Data.SqlClient collection throws ArgumentNullException.
        /// </summary>
        public void AddRange(SqlParameter[] values)
        {
            foreach (SqlParameter value in values)
                parameters.Add(value.Parameter);
        }
    }
}
