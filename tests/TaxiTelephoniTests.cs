/*
 * Drives Program.Main end to end: scripted lines go in through Console.SetIn, Console.Out is
 * captured, and the printed text is checked along with the tables from Users.show and
 * moshtarak.Show. Each test adds its own login with Users.NewUser. Every name carries a random
 * eight-character tag, so rows left by other tests or runs in the database do not match.
 * Apostrophes in usernames, passwords and last names check that quotes in values are stored and
 * read back unchanged.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Taxi_Telephoni;
using Xunit;

// Runs the program's console start against the PostgreSQL that stubs/start-db.sh starts.
// One class, so its tests share the console one at a time.
public class TaxiTelephoniTests
{
    readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

    /// <summary>
    /// Each line ends with a newline so ReadLine returns it. Main returns at "exit", a failed login
    /// or end of input, and everything it printed is returned.
    /// </summary>
    static string Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        Console.SetIn(new StringReader(string.Join("\n", lines) + "\n"));
        Console.SetOut(output);
        Program.Main();
        return output.ToString();
    }

    static int Count(string output, string text)
    {
        // Splitting on the text counts its matches: "a x a" split on "a" gives three pieces, so
        // two matches.
        return output.Split(text).Length - 1;
    }

    static int IdOf(DataTable table, string column, string value)
    {
        // The first column is cast to int as the row's ID. Single throws when no row or more than
        // one row holds the value.
        return table.AsEnumerable().Where(row => row[column].ToString() == value).Select(row => (int)row[0]).Single();
    }

    string AddUser(bool admin)
    {
        // The apostrophe puts a quote inside the login name, e.g. clerk'1a2b3c4d.
        string username = (admin ? "boss'" : "clerk'") + tag;
        new Users { username = username, password = "pw", fname = "F", lname = "L", uadmin = admin }.NewUser();
        return username;
    }

    [Fact]
    public void Login_lets_a_right_pair_in_and_refuses_a_wrong_one()
    {
        string username = AddUser(false);
        Assert.Contains("Logged in.", Run(username, "pw", "exit"));
        string refused = Run(username, "wrong", "exit");
        Assert.Contains("Login failed.", refused);
        Assert.DoesNotContain("Logged in", refused);
    }

    [Fact]
    public void An_admin_lists_adds_edits_and_deletes_user_accounts()
    {
        string admin = AddUser(true);
        // The lines after "add user" answer the prompts in order: username, password, first name,
        // last name, then n for not admin.
        string output = Run(admin, "pw", "add user", "sara" + tag, "p'1", "Sara", "O'Brien", "n", "users", "exit");
        Assert.Contains("Logged in as an admin.", output);
        Assert.Contains("| sara" + tag + " | p'1 | Sara | O'Brien | False", output);
        Assert.Contains("| " + admin + " | pw | F | L | True", output);

        int id = IdOf(new Users().show(), "user_username", "sara" + tag);
        // Edit and delete use the ID read back from the table. The listing comes before the
        // delete, so it shows the edited row with the admin column now True.
        output = Run(admin, "pw", "edit user " + id, "sara2" + tag, "p2", "Sara", "M", "y", "users", "delete user " + id, "exit");
        Assert.Contains(id + " | sara2" + tag + " | p2 | Sara | M | True", output);
        Assert.DoesNotContain(new Users().show().AsEnumerable(), row => (int)row["user_id"] == id);
    }

    [Fact]
    public void A_non_admin_is_refused_the_user_commands()
    {
        string output = Run(AddUser(false), "pw", "users", "add user", "edit user 1", "delete user 1", "exit");
        // Each of the four user commands is refused once, and the user list is never printed.
        Assert.Equal(4, Count(output, "Only an admin may manage users."));
        Assert.DoesNotContain("| admin |", output);
    }

    [Fact]
    public void Customers_are_added_listed_edited_and_deleted()
    {
        string user = AddUser(false);
        string output = Run(user, "pw", "add customer", "Reza" + tag, "O'Hara", "9121234567", "Tehran", "customers", "exit");
        Assert.Contains("| Reza" + tag + " | O'Hara | 9121234567 | Tehran", output);

        int id = IdOf(new moshtarak().Show(), "moshtarak_fname", "Reza" + tag);
        output = Run(user, "pw", "edit customer " + id, "Ali" + tag, "Karimi", "912", "Qom", "customers", "delete customer " + id, "customers", "exit");
        // A count of exactly 1 shows the edited row appears in the listing before the delete and
        // not in the one after it.
        Assert.Equal(1, Count(output, id + " | Ali" + tag + " | Karimi | 912 | Qom"));
        Assert.DoesNotContain("Reza" + tag, output);
    }

    [Fact]
    public void One_customer_is_shown_by_id_and_an_unknown_id_is_told()
    {
        new moshtarak { fname = "Mina" + tag, lname = "Rad", tel = 2155, address = "Karaj" }.AddNew();
        int id = IdOf(new moshtarak().Show(), "moshtarak_fname", "Mina" + tag);
        // "customer 0" expects no match, taking 0 to be an ID that no row has.
        string output = Run(AddUser(false), "pw", "customer " + id, "customer 0", "exit");
        Assert.Contains("Mina" + tag + " | Rad | 2155 | Karaj", output);
        Assert.Contains("No customer has ID 0.", output);
    }

    [Fact]
    public void Typing_errors_are_told_and_the_next_command_is_read()
    {
        // "customer x" and "delete customer" fail the ID check, and "12ab" fails the Tel parse
        // after all four prompts are read. "exit" ends the session, so the trailing "customers" is
        // never run.
        string output = Run(AddUser(false), "pw", "fly", "customer x", "delete customer", "add customer", "Nima" + tag, "B", "12ab", "C", "exit", "customers");
        Assert.Contains("Unknown command: fly", output);
        Assert.Contains("\"customer\" needs a number for its ID.", output);
        Assert.Contains("\"delete customer\" needs a number for its ID.", output);
        Assert.Contains("Tel must be a number.", output);
        Assert.DoesNotContain(new moshtarak().Show().AsEnumerable(), row => row["moshtarak_fname"].ToString() == "Nima" + tag);
    }
}
