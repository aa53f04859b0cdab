/*
 * Runs a console session for the taxi-telephone program. Main reads a username and password,
 * checks them with Users.Login and calls permission, after which the static Users.admin flag
 * decides what the session may do. It then passes each trimmed input line to Run until "exit" or
 * end of input. Run splits an ID off the line and refuses a bad ID or, for a non-admin, any user
 * command. It then fills a moshtarak or Users object from prompts and calls one of its data
 * methods.
 */
using System;
using System.Data;

namespace Taxi_Telephoni
{
    /// <summary>
    /// Console start: logs a user in, then reads one command a line until "exit".
    /// </summary>
    internal static class Program
    {
        //Commands that end with an ID
        static readonly string[] WithId = { "customer", "edit customer", "delete customer", "edit user", "delete user" };

        internal static void Main()
        {
            string username = Ask("Username");
            string password = Ask("Password");
            Users user = new Users();
            if (!user.Login(username, password))
            {
                Console.WriteLine("Login failed.");
                return;
            }
            user.permission(username);
            Console.WriteLine(Users.admin ? "Logged in as an admin." : "Logged in.");
            Console.WriteLine("Commands: customers, customer ID, add customer, edit customer ID, delete customer ID, "
                + "users, add user, edit user ID, delete user ID, exit");

            string line;
            // A null from ReadLine ends the loop just as "exit" does, and Run only ever gets the
            // trimmed text.
            while ((line = Console.ReadLine()) != null && line.Trim() != "exit")
                Run(line.Trim());
        }

        static void Run(string line)
        {
            string command = line, number = null;
            // Only the last space counts, and only when the text before it is in WithId. So "edit
            // customer 5" splits into "edit customer" and "5", while "add customer" stays whole
            // because "add" is not in WithId.
            int space = line.LastIndexOf(' ');
            if (space > 0 && Array.IndexOf(WithId, line.Substring(0, space)) >= 0)
            {
                command = line.Substring(0, space);
                number = line.Substring(space + 1);
            }
            int id = 0;
            // A WithId command with no number (number still null) or a non-numeric one fails here,
            // e.g. "delete customer" or "customer x". Other commands keep id at 0.
            if (Array.IndexOf(WithId, command) >= 0 && !int.TryParse(number, out id))
            {
                Console.WriteLine("\"" + command + "\" needs a number for its ID.");
                return;
            }
            // This matches users, add user, edit user and delete user, and it runs after the ID
            // check, so a non-admin typing "edit user x" is told about the ID first.
            if ((command == "users" || command.EndsWith(" user")) && !Users.admin)
            {
                Console.WriteLine("Only an admin may manage users.");
                return;
            }

            switch (command)
            {
                case "customers": Print(new moshtarak().Show()); break;
                case "customer": ShowCustomer(id); break;
                // AskCustomer returns null on a bad Tel, so ?. skips the save. AskUser never
                // returns null, so the user cases call it directly.
                case "add customer": AskCustomer(id)?.AddNew(); break;
                case "edit customer": AskCustomer(id)?.Edit(); break;
                case "delete customer": new moshtarak { id = id }.Delete(); break;
                case "users": Print(new Users().show()); break;
                case "add user": AskUser(id).NewUser(); break;
                case "edit user": AskUser(id).EditUser(); break;
                case "delete user": new Users { id = id }.DeleteUser(); break;
                default: Console.WriteLine("Unknown command: " + line); break;
            }
        }

        static string Ask(string prompt)
        {
            Console.Write(prompt + ": ");
            // End of input gives an empty string instead of null, so callers never get null text.
            return Console.ReadLine() ?? "";
        }

        static void Print(DataTable table)
        {
            foreach (DataRow row in table.Rows)
                Console.WriteLine(string.Join(" | ", row.ItemArray));
        }

        static void ShowCustomer(int id)
        {
            moshtarak customer = new moshtarak { id = id };
            customer.showone();
            // A rowcount of 0 after showone is taken to mean no customer has this ID.
            if (customer.rowcount == 0)
            {
                Console.WriteLine("No customer has ID " + id + ".");
                return;
            }
            Console.WriteLine(customer.fname + " | " + customer.lname + " | " + customer.tel + " | " + customer.address);
        }

        static moshtarak AskCustomer(int id)
        {
            moshtarak customer = new moshtarak { id = id, fname = Ask("First name"), lname = Ask("Last name") };
            string tel = Ask("Tel");
            customer.address = Ask("Address");
            // Tel is parsed straight into the customer's tel field. For example "12ab" fails, and
            // the customer is dropped even though all four prompts were already asked.
            if (long.TryParse(tel, out customer.tel))
                return customer;
            Console.WriteLine("Tel must be a number.");
            return null;
        }

        static Users AskUser(int id)
        {
            // Only an exact lowercase "y" makes the user an admin; "Y" or "yes" gives false.
            return new Users
            {
                id = id,
                username = Ask("Username"),
                password = Ask("Password"),
                fname = Ask("First name"),
                lname = Ask("Last name"),
                uadmin = Ask("Admin (y/n)") == "y"
            };
        }
    }
}
