/*
 * Wraps one SQL Server connection, one command and one data adapter, wired together in the
 * constructor so every query and statement runs through the same command object. Callers open with
 * Connect, run Select or DoCommand, then call Disconnect. The parameter list is cleared before
 * each run so parameters from an earlier call are never sent again.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

namespace Taxi_Telephoni
{
    class DBControl
    {
        SqlConnection con;
        SqlCommand com;
        SqlDataAdapter da;
        public DBControl()
        {
            con = new SqlConnection();
            com = new SqlCommand();
            da = new SqlDataAdapter();
            // The adapter's select command is this same command, so Fill runs whatever CommandText
            // and parameters were set last.
            com.Connection = con;
            da.SelectCommand = com;
        }
        public void Connect()
        {
            con.ConnectionString = @"Data Source=.\SQLEXPRESS;AttachDbFilename=|DataDirectory|DBTaxiTel.mdf;Integrated Security=True;User Instance=True";
            con.Open();
        }
        public void Disconnect()
        {
            con.Close();
        }
        public DataTable Select(string strct)
        {
            DataTable dt = new DataTable();
            com.Parameters.Clear();
            com.CommandText = strct;
            da.Fill(dt);
            return dt;
        }
        public DataTable Select(string strct, SqlParameter[] parameters)
        {
            DataTable dt = new DataTable();
            com.Parameters.Clear();
            com.Parameters.AddRange(parameters);
            com.CommandText = strct;
            da.Fill(dt);
            // Clearing after the run detaches the parameters, because a SqlParameter can belong to
            // only one parameter collection at a time.
            com.Parameters.Clear();
            return dt;
        }
        public void DoCommand(string strct)
        {
            com.Parameters.Clear();
            com.CommandText = strct;
            com.ExecuteNonQuery();
        }
        public void DoCommand(string strct, SqlParameter[] parameters)
        {
            com.Parameters.Clear();
            com.Parameters.AddRange(parameters);
            com.CommandText = strct;
            com.ExecuteNonQuery();
            com.Parameters.Clear();
        }
    }
}
