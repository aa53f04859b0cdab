using System;

namespace Farsi
{
    /// <summary>
    /// Provides Solar (Shamsi) Date conversion and format class.
    /// </summary>
    public class ShamsiDate
    {
        public enum TDateKind
        {
            dkSolar, dkGregorian
        }

		/// <summary>
		/// Leap Month For Solar and Gregorian calendar
		/// </summary>
        private static byte[] LeapMonth = { 12, 2 };

        /// <summary>
        /// Days per month in a common year. Row 0 is solar, row 1 is Gregorian, indexed by the cast
        /// TDateKind.
        /// </summary>
        private static byte[,] DaysOfMonths = 
		{
			{31, 31, 31, 31, 31, 31, 30, 30, 30, 30, 30, 29 },
			{31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 }
		};

        /// <summary>
        /// Cumulative days before each month. Index 12 is the year total, which DateOfDay reads as
        /// its upper bound.
        /// </summary>
        private static uint[,] DaysToMonth = 
		{
			{0, 31, 62, 93, 124, 155, 186, 216, 246, 276, 306, 336, 365},
			{0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334, 365}
		};

        private static bool IsLeapYear(TDateKind DateKind, uint Year)
        {
            if (DateKind == TDateKind.dkSolar)
                return ((Year + 38) * 31 % 128) <= 30;
            else
                return ((Year % 4) == 0 && (Year % 100 != 0 || Year % 400 == 0));
        }

        private static uint DaysOfMonth(TDateKind DateKind, uint Year, uint Month)
        {
            uint Result = 0;
            // Returns 0 for an invalid year or month, and IsDateValid then rejects any day.
            if (Year != 0 && Month > 0 && Month < 13)
            {
                Result = DaysOfMonths[(int)DateKind, Month - 1];
                if (Month == LeapMonth[(int)DateKind] && IsLeapYear(DateKind, Year))
                    Result++;
            }
            else
                Result = 0;

            return Result;
        }

        private static bool IsDateValid(TDateKind DateKind, uint Year, uint Month, uint Day)
        {
            // Month 0 or Day 0 fails here. Negative ints cast to uint wrap to huge values and fail
            // too.
            return (Year != 0 && Month >= 1 && Month <= 12 && Day >= 1 && !(Day > DaysOfMonth(DateKind, Year, Month)));
        }

        private static uint DaysToDate(TDateKind DateKind, uint Year, uint Month, uint Day)
        {
            uint Result;
            // Returns 0 for an invalid date, never a partial count.
            if (IsDateValid(DateKind, Year, Month, Day))
            {
                Result = DaysToMonth[(int)DateKind, Month - 1] + Day;
                // The leap day adds one only for months after the leap month, e.g. solar Esfand,
                // Gregorian February.
                if (Month > LeapMonth[(int)DateKind] && IsLeapYear(DateKind, Year))
                    Result++;
            }
            else
                Result = 0;

            return Result;
        }

        /// <summary>
        /// Day-of-year to month/day. addDay becomes 1 from the leap month onward in a leap year,
        /// because DaysToMonth holds common-year totals. For example, Gregorian day 60 in a leap
        /// year stops at i=2 (60 &lt;= 59+1). addDay is then reset, so Day = 60-31 = 29, which is
        /// Feb 29.
        /// </summary>
        private static bool DateOfDay(TDateKind DateKind, uint Days, uint Year, ref uint Month, ref uint Day)
        {
            uint addDay = 0;

            // Month and Day are zeroed first, so if no month matches (Days of 0 or past the year's
            // end), validation fails on Day 0.
            Month = 0;
            Day = 0;

            for (int i = 1; i < 13; i++)
            {
                if (i >= LeapMonth[(int)DateKind] && IsLeapYear(DateKind, Year))
                    addDay = 1;
                if (Days <= DaysToMonth[(int)DateKind, i] + addDay)
                {
                    Month = (uint)i;
                    // The extra day only shifts months after the leap month. The leap month itself
                    // starts at the common-year offset.
                    if (Month <= LeapMonth[(int)DateKind])
                        addDay = 0;
                    Day = Days - (DaysToMonth[(int)DateKind, Month - 1] + addDay);
                    break;
                }
            }

            return IsDateValid(DateKind, Year, Month, Day);
        }

        /// <summary>
        /// Convert Gregorian to Solar Date
        /// result of ref arguments are valid date, if all are 0 there is incorrect date
        /// </summary>
        public static bool GregorianToSolar(ref uint Year, ref uint Month, ref uint Day)
        {
            uint leap, Days;
            bool remedy;

            // On an invalid input the ref arguments are returned unchanged. Only a failure inside
            // DateOfDay leaves Month and Day at 0.
            if (IsDateValid(TDateKind.dkGregorian, Year, Month, Day))
            {
                // Whether the previous Gregorian year was leap picks between offsets 287 and 286
                // below.
                remedy = IsLeapYear(TDateKind.dkGregorian, Year - 1);
                Days = DaysToDate(TDateKind.dkGregorian, Year, Month, Day);
                // A Gregorian year maps to solar year minus 622. Dates past the solar new year
                // roll into the next year below.
                Year = Year - 622;
                if (IsLeapYear(TDateKind.dkSolar, Year))
                    leap = 1;
                else
                    leap = 0;
                // Worked example for 2021/3/21. Days = 59+21 = 80, and solar 1399 is leap because
                // (1437*31)%128 = 3. 2020 was leap, so Days = 80+287 = 367 > 366, which gives 1400
                // and Days = 1, i.e. 1400/1/1.
                if (remedy && leap == 1)
                    Days += 287;
                else
                    Days += 286;
                if (Days > 365 + leap)
                {
                    Year += 1;
                    Days -= 365 + leap;
                }
                return DateOfDay(TDateKind.dkSolar, Days, Year, ref Month, ref Day);
            }
            else
                return false;
        }

        /// <summary>
        /// Convert Solar to Gregorian Date
        /// result of ref arguments are valid date, if all are 0 there is incorrect date
        /// </summary>
        public static bool SolarToGregorian(ref uint Year, ref uint Month, ref uint Day)
        {
            uint leap, Days;
            bool remedy;

            if (IsDateValid(TDateKind.dkSolar, Year, Month, Day))
            {
                // Whether the previous solar year was leap picks between offsets 80 and 79 below.
                remedy = IsLeapYear(TDateKind.dkSolar, Year - 1);
                Days = DaysToDate(TDateKind.dkSolar, Year, Month, Day);
                Year = Year + 621;
                if (IsLeapYear(TDateKind.dkGregorian, Year))
                    leap = 1;
                else
                    leap = 0;
                // Worked example for 1400/1/1. Days = 1, Year = 2021 (not leap), 1399 is leap, so
                // Days = 1+79 = 80, which is March 21.
                if (remedy && leap == 1)
                    Days += 80;
                else
                    Days += 79;
                if (Days > 365 + leap)
                {
                    Year += 1;
                    Days -= 365 + leap;
                }

                return DateOfDay(TDateKind.dkGregorian, Days, Year, ref Month, ref Day);
            }
            else
                return false;
        }

        /// <summary>
        /// Return current year in Solar Date format
        /// </summary>
        public static string NowYear()
        {
            DateTime nowTime = DateTime.Now;
            uint _year = (uint)nowTime.Year;
            uint _month = (uint)nowTime.Month;
            uint _day = (uint)nowTime.Day;
            // The return value is not checked. The year is read after the conversion.
            GregorianToSolar(ref _year, ref _month, ref _day);
            return _year.ToString();
        }

        /// <summary>
        /// Return current month in Solar Date format
        /// </summary>
        public static string NowMounth()
        {
            DateTime nowTime = DateTime.Now;
            uint _year = (uint)nowTime.Year;
            uint _month = (uint)nowTime.Month;
            uint _day = (uint)nowTime.Day;
            GregorianToSolar(ref _year, ref _month, ref _day);
            string result = _month.ToString();
            // Pads to two digits, e.g. month 3 becomes "03".
            if (result.Length == 1)
                result = "0" + result;
            return result;
        }

        /// <summary>
        /// Return current day in Solar Date format
        /// </summary>
        public static string NowDay()
        {
            DateTime nowTime = DateTime.Now;
            uint _year = (uint)nowTime.Year;
            uint _month = (uint)nowTime.Month;
            uint _day = (uint)nowTime.Day;
            GregorianToSolar(ref _year, ref _month, ref _day);
            string result = _day.ToString();
            if (result.Length == 1)
                result = "0" + result;
            return result;
        }

        /// <summary>
        /// Return true if the input date is matched to Solar format date
        /// and Filtered Input to yyyy/mm/dd format
        /// yyyy must be >= 1360 and <=1400
        /// </summary>
        public static bool IsForMatDate(ref string Input)
        {
            int num = 0;
            // All spaces are removed, so "1385 / 3 / 7" is accepted.
            string inpStr = Input.Replace(" ", "");
            string[] tmpArr = inpStr.Split('/');
            if (tmpArr.Length != 3)	//less or more of 3 element
                return false;
            else if (tmpArr[0].Length != 2 && tmpArr[0].Length != 4)
                return false;
            else
            {
                //1. check year is in range or not
                if (tmpArr[0].Length == 2)	//year like 85
                {
                    try
                    {
                        num = int.Parse(tmpArr[0]);					//try to convert and see the error
                    }
                    catch
                    {
                        return false;	//This year is not valid integer (for example 972abc)
                    }
                    // A two-digit year below 60 is rejected. Years 60 to 99 are expanded below.
                    if (num < 60)				//year is too low < 1360
                        return false;

                    // Years 60 to 99 stand for 1360 to 1399, e.g. "13" + "85" = "1385".
                    tmpArr[0] = "13" + tmpArr[0];
                }
                else	//year like 1385
                {
                    try
                    {
                        num = int.Parse(tmpArr[0]);					//try to convert and see the error
                    }
                    catch
                    {
                        return false;	//This year is not valid integer (for example 972abc)
                    }
                    // A four-digit year must fall in 1360 to 1400 inclusive.
                    if (num < 1360 || num > 1400)		//year is not in range
                        return false;
                }

                //2. check month is in range or not
                if (tmpArr[1].Length > 2 || tmpArr[1].Length < 1)
                    return false;
                else
                {
                    try
                    {
                        num = int.Parse(tmpArr[1]);				//try to convert and see the error
                    }
                    catch
                    {
                        return false;	//This month is not valid integer (for example 972abc)
                    }
                    if (num > 12 || num < 1)				//month is out of range
                        return false;
                    else
                    {
                        if (tmpArr[1].Length == 1) tmpArr[1] = "0" + tmpArr[1];
                        //3. check day is in range or not
                        if (tmpArr[2].Length > 2 || tmpArr[2].Length < 1)
                            return false;
                        else
                        {
                            try
                            {
                                num = int.Parse(tmpArr[2]);				//try to convert and see the error
                            }
                            catch
                            {
                                return false;	//This day is not valid integer (for example 972abc)
                            }
                            // Only the range 1 to 31 is checked here. Month length is not
                            // compared, so 12/31 passes.
                            if (num > 31 || num < 1)				//day is out of range
                                return false;
                            else
                            {
                                if (tmpArr[2].Length == 1) tmpArr[2] = "0" + tmpArr[2];
                                // Input is rewritten only on success. On every false return it
                                // stays as given.
                                Input = tmpArr[0] + "/" + tmpArr[1] + "/" + tmpArr[2];
                                return true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// No padding is applied to the year, and months or days above 99 are kept as written.
        /// </summary>
        public static string FormatDate(int year, int month, int day)
        {
            string sYear = year.ToString();
            string sMonth = month.ToString();
            string sDay = day.ToString();

            if (sMonth.Length == 1) sMonth = "0" + sMonth;
            if (sDay.Length == 1) sDay = "0" + sDay;

            return sYear + "/" + sMonth + "/" + sDay;
        }

        /// <summary>
        /// Same padding as FormatDate without separators, e.g. 1400, 1, 5 gives "14000105".
        /// </summary>
        public static string FormatDateSlashless(int year, int month, int day)
        {
            string sYear = year.ToString();
            string sMonth = month.ToString();
            string sDay = day.ToString();

            if (sMonth.Length == 1) sMonth = "0" + sMonth;
            if (sDay.Length == 1) sDay = "0" + sDay;

            return (sYear + sMonth + sDay);
        }

        public static string NowDate()
        {
            // One clock read, so year, month and day belong to the same moment.
            return MiladiToShamsi(DateTime.Now);
        }

        public static string MiladiToShamsi(DateTime InDate)
        {
            return MiladiToShamsi(InDate.Year, InDate.Month, InDate.Day);
        }

        public static string MiladiToShamsi(int year, int month, int day)
        {
            uint cYear = (uint)year;
            uint cMonth = (uint)month;
            uint cDay = (uint)day;

            // The result is not checked. An invalid Gregorian date is formatted as given,
            // unconverted.
            ShamsiDate.GregorianToSolar(ref cYear, ref cMonth, ref cDay);

            return FormatDate((int)cYear, (int)cMonth, (int)cDay);
        }

        public static string GetMonthName(int Month)
        {
            string[] MonthName = new string[]{ "فروردين", "ارديبهشت", "خرداد", "تير", "مرداد", "شهريور", "مهر", "آبان", "آذر", "دي", "بهمن", "اسفند" };

            // Month must be 1 to 12, otherwise the array index throws.
            return MonthName[Month - 1];
        }

        /// <summary>
        /// Hours and minutes are zero-padded to two digits in 24-hour form.
        /// </summary>
        public static string NowTime() { DateTime now = DateTime.Now; return now.Hour.ToString("00") + ":" + now.Minute.ToString("00"); }
    }
}
