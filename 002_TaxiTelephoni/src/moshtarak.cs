/*
 * Holds one customer record in public fields and maps it to rows of the moshtarak table through
 * its own DBControl. Show returns the whole table. AddNew, Edit and Delete write the current field
 * values, and showone loads one row by id into the fields. Each method opens the connection, runs
 * one statement and closes it again, so id must be set before Edit, Delete or showone.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace Taxi_Telephoni
{
    class moshtarak
    {
        /// <summary>
        /// Set only by showone. It holds the number of rows that matched id, so 0 means no customer
        /// has that id.
        /// </summary>
        public int rowcount = 0;
        public int id;
        public string fname;
        public string lname;
        public long tel;
        public string address;
        DBControl dbc = new DBControl();

        public DataTable Show()
        {
            String strct = "SELECT * FROM moshtarak";
            dbc.Connect();
            DataTable dt = dbc.Select(strct);
            dbc.Disconnect();
            return dt;
        }
        public void AddNew()
        {
            String strct = "INSERT INTO moshtarak(moshtarak_fname, moshtarak_lname, moshtarak_tel, moshtarak_address)" +
                            "VALUES(@fname, @lname, @tel, @address)";
            // Null strings become DBNull, so the column gets SQL NULL. tel is always sent as its
            // decimal text, for example 9121234567 is sent as "9121234567".
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@fname", (object)fname ?? DBNull.Value),
                new SqlParameter("@lname", (object)lname ?? DBNull.Value),
                new SqlParameter("@tel", tel.ToString()),
                new SqlParameter("@address", (object)address ?? DBNull.Value)
            };
            dbc.Connect();
            // The finally closes the connection even when the statement throws, so the next
            // Connect starts from a closed connection.
            try { dbc.DoCommand(strct, parameters); }
            finally { dbc.Disconnect(); }
        }
        public void Edit()
        {
            String strct = "UPDATE moshtarak SET moshtarak_fname = @fname, moshtarak_lname = @lname, moshtarak_tel = @tel, moshtarak_address = @address WHERE moshtarak_id = @id";
            SqlParameter[] parameters = new SqlParameter[]
            {
                new SqlParameter("@fname", (object)fname ?? DBNull.Value),
                new SqlParameter("@lname", (object)lname ?? DBNull.Value),
                new SqlParameter("@tel", tel.ToString()),
                new SqlParameter("@address", (object)address ?? DBNull.Value),
                new SqlParameter("@id", id)
            };
            dbc.Connect();
            try { dbc.DoCommand(strct, parameters); }
            finally { dbc.Disconnect(); }
        }
        public void Delete()
        {
            String strct = "DELETE FROM moshtarak WHERE moshtarak_id = @id";
            // An id that matches no row deletes nothing and raises no error.
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@id", id) };
            dbc.Connect();
            try { dbc.DoCommand(strct, parameters); }
            finally { dbc.Disconnect(); }
        }
        public void showone()
        {
            String strct = "SELECT moshtarak_fname, moshtarak_lname, moshtarak_tel, moshtarak_address from moshtarak where moshtarak_id = @id";
            SqlParameter[] parameters = new SqlParameter[] { new SqlParameter("@id", id) };
            dbc.Connect();
            DataTable dt = dbc.Select(strct, parameters);
            dbc.Disconnect();
            // Only the first row fills the fields, and NULL columns come back as empty strings.
            // With no row, rowcount is 0 and the fields stay as they were.
            rowcount = dt.Rows.Count;
            if (rowcount == 0)
                return;
            fname = dt.Rows[0]["moshtarak_fname"].ToString();
            lname = dt.Rows[0]["moshtarak_lname"].ToString();
            // A NULL or non-numeric tel column makes long.Parse throw, because NULL comes back as
            // an empty string.
            tel = long.Parse(dt.Rows[0]["moshtarak_tel"].ToString());
            address = dt.Rows[0]["moshtarak_address"].ToString();
        }
    }
}
