/*
 * Holds one user's fields and runs SQL against a users table through a DBControl, opening and
 * closing the connection around each query. Login counts rows matching a username and password,
 * and permission loads the admin flag into a static field. NewUser, EditUser and DeleteUser build
 * their statements from the instance fields, so callers must set those fields before calling them.
 */
using System.Data;

namespace Taxi_Telephoni {
    internal class Users
    {
        //Define users table field
        public int id;
        public string username;
        public string password;
        public string fname;
        public string lname;
        public bool uadmin;
        /// <summary>
        /// Static, so the flag set by permission is seen by every Users instance and keeps its
        /// value until permission is called again.
        /// </summary>
        public static bool admin = false;

        private DBControl dbc = new DBControl();

        //Escape single quotes for use inside SQL string literals
        private static string Escape(string value)
        {
            // Doubling quotes keeps the value inside its quoted literal, e.g. O'Brien becomes
            // O''Brien; a null value is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }

        //user Login =============================================

        //Check for username and password in database and validate it
        public bool Login(string username, string password)
        {
            //Check for username password
            string sql = "SELECT COUNT(*) FROM users WHERE user_username = '{0}' " +
                  "AND user_password = '{1}'";
            // A null username or password throws here, before any connection is opened.
            sql = string.Format(sql, username.Replace("'", "''"),
              password.Replace("'", "''"));


            bool valid = false;

            dbc.Connect();

            DataTable dt = dbc.Select(sql);

            dbc.Disconnect();

            // Login succeeds only when the count is exactly 1, so both no match and duplicate
            // matching rows return false.
            if (dt.Rows[0][0].ToString() == "1")
            {
                valid = true;
            }

            return valid;
        }

        //Show users ==============================================

        //List of all users
        public DataTable show()
        {
            string sql = "SELECT * FROM users";

            dbc.Connect();
            DataTable dt = dbc.Select(sql);
            dbc.Disconnect();

            return dt;
        }

        //check what's permission user
        public void permission(string username)
        {
            string sql = "SELECT * FROM users WHERE user_username = '{0}'";
            sql = string.Format(sql, Escape(username));

            dbc.Connect();
            DataTable dt = dbc.Select(sql);
            dbc.Disconnect();


            // Expects at least one row, so an unknown username throws at Rows[0]; the column's
            // text, such as "True", is parsed to a bool.
            admin = System.Convert.ToBoolean(dt.Rows[0]["user_admin"].ToString());

        }

        //Add new User ============================================

        public void NewUser()
        {
            string sql = "INSERT INTO users(user_username, user_password, user_fname," +
              " user_lname, user_admin)";
            // uadmin is appended as its bool text, "True" or "False".
            sql += "VALUES(N'" + Escape(username) + "', N'" + Escape(password) + "', N'" + Escape(fname) + "', N'" + Escape(lname) +
                "', '" + uadmin + "')";

            dbc.Connect();
            dbc.DoCommand(sql);
            dbc.Disconnect();
        }

        //Edit User's Information =================================

        public void EditUser()
        {
            // Every column of the row whose user_id equals id is overwritten, so all fields must
            // be filled, not only the changed ones.
            string sql = "UPDATE users SET user_username = N'" + Escape(username)
                + "', user_password = N'" + Escape(password)
                + "', user_fname = N'" + Escape(fname)
                + "', user_lname = N'" + Escape(lname)
                + "', user_admin = '" + uadmin
                + "' WHERE user_id = '" + id + "'";
            dbc.Connect();
            dbc.DoCommand(sql);
            dbc.Disconnect();
        }

        //Delete user =============================================

        public void DeleteUser()
        {
            // Only id is used here; the other fields are ignored.
            string sql = "DELETE FROM users WHERE user_id = '" + id + "'";

            dbc.Connect();
            dbc.DoCommand(sql);
            dbc.Disconnect();
        }
    }
}
