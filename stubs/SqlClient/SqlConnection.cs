// Stand-in for SQL Server's SqlConnection (no SQL Server runs here): reads the SQL Server
// connection string and opens the same database on PostgreSQL through Npgsql.
using System.Data.Common;
using System.IO;
using Npgsql;

namespace System.Data.SqlClient
{
    public class SqlConnection
    {
        internal readonly NpgsqlConnection Connection = new NpgsqlConnection();
        string connectionString;

        /// <summary>
        /// Data Source "." is this machine, where PGHOST, PGPORT, PGUSER and PGPASSWORD set the
        /// host, port, role and password. The database is named after the AttachDbFilename file,
        /// e.g. |DataDirectory|DBTaxiTel.mdf is database dbtaxitel.
        /// </summary>
        public string ConnectionString
        {
            get { return connectionString; }
            set
            {
                DbConnectionStringBuilder given = new DbConnectionStringBuilder { ConnectionString = value };
                string server = given["Data Source"].ToString().Split('\\')[0];
                string file = given["AttachDbFilename"].ToString();
                file = file.Substring(file.LastIndexOfAny(new[] { '|', '\\', '/' }) + 1);
                NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder
                {
                    Host = server == "." ? Setting("PGHOST", "localhost") : server,
                    Port = int.Parse(Setting("PGPORT", "5432")),
                    Username = Setting("PGUSER", "postgres"),
                    Password = Setting("PGPASSWORD", "postgres"),
                    Database = Path.GetFileNameWithoutExtension(file).ToLowerInvariant()
                };
                Connection.ConnectionString = builder.ConnectionString;
                connectionString = value;
            }
        }

        static string Setting(string name, string byDefault)
        {
            return Environment.GetEnvironmentVariable(name) ?? byDefault;
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Close()
        {
            Connection.Close();
        }
    }
}
