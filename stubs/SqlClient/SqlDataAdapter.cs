// Stand-in for SQL Server's SqlDataAdapter: fills a DataTable through an Npgsql data adapter.
using Npgsql;

namespace System.Data.SqlClient
{
    public class SqlDataAdapter
    {
        public SqlCommand SelectCommand { get; set; }

        public int Fill(DataTable dataTable)
        {
            return new NpgsqlDataAdapter(SelectCommand.Command).Fill(dataTable);
        }
    }
}
