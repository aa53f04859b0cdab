using System;
using Farsi;

// Prints today's solar date, then converts each date given on the command line:
// a solar date that IsForMatDate accepts to Gregorian, any other to solar.
Console.WriteLine("Today: " + ShamsiDate.NowDate() + " " + ShamsiDate.NowTime());
foreach (string arg in args)
{
    string date = arg;
    bool solar = ShamsiDate.IsForMatDate(ref date);
    string[] parts = date.Split('/');
    uint year = 0, month = 0, day = 0;
    bool parsed = parts.Length == 3 && uint.TryParse(parts[0], out year) && uint.TryParse(parts[1], out month)
        && uint.TryParse(parts[2], out day);
    if (solar && ShamsiDate.SolarToGregorian(ref year, ref month, ref day))
        Console.WriteLine(arg + ": solar " + date + " is Gregorian " + ShamsiDate.FormatDate((int)year, (int)month, (int)day));
    else if (!solar && parsed && ShamsiDate.GregorianToSolar(ref year, ref month, ref day))
        Console.WriteLine(arg + ": Gregorian, solar " + ShamsiDate.FormatDate((int)year, (int)month, (int)day)
            + " (" + ShamsiDate.GetMonthName((int)month) + "), " + ShamsiDate.FormatDateSlashless((int)year, (int)month, (int)day));
    else
        Console.WriteLine(arg + ": not a date");
}
