/*
 * Checks Farsi.ShamsiDate: conversion both ways between Gregorian and solar dates, the
 * current-date helpers, IsForMatDate's checking and tidying of typed solar dates, and padding and
 * month names. The converters take their parts as ref uint and return false on an impossible date,
 * leaving the parts as given.
 */
using System;
using Farsi;
using Xunit;

public class ShamsiDateTests
{
    [Fact]
    public void GregorianToSolar_converts_a_date_and_leaves_an_invalid_one_unchanged()
    {
        uint year = 2021, month = 3, day = 21;
        Assert.True(ShamsiDate.GregorianToSolar(ref year, ref month, ref day));
        Assert.Equal((1400u, 1u, 1u), (year, month, day));
        Assert.Equal("1400/01/01", ShamsiDate.MiladiToShamsi(new DateTime(2021, 3, 21)));
        // 2020 is a Gregorian leap year, so February 29 exists here, unlike the same day in 2021
        // below.
        Assert.Equal("1398/12/10", ShamsiDate.MiladiToShamsi(2020, 2, 29));

        year = 2021; month = 2; day = 29;
        // February 29, 2021 does not exist, so the call fails and all three ref values keep their
        // input.
        Assert.False(ShamsiDate.GregorianToSolar(ref year, ref month, ref day));
        Assert.Equal((2021u, 2u, 29u), (year, month, day));
    }

    [Fact]
    public void SolarToGregorian_converts_a_date_and_knows_the_leap_day()
    {
        uint year = 1400, month = 1, day = 1;
        Assert.True(ShamsiDate.SolarToGregorian(ref year, ref month, ref day));
        Assert.Equal((2021u, 3u, 21u), (year, month, day));

        // Year 1399 has a 30th day in its last month, the day before 1400/01/01. Year 1400 has
        // none, so the same day there is refused.
        year = 1399; month = 12; day = 30;
        Assert.True(ShamsiDate.SolarToGregorian(ref year, ref month, ref day));
        Assert.Equal((2021u, 3u, 20u), (year, month, day));

        year = 1400; month = 12; day = 30;
        Assert.False(ShamsiDate.SolarToGregorian(ref year, ref month, ref day));
        Assert.Equal((1400u, 12u, 30u), (year, month, day));
    }

    [Fact]
    public void NowDate_and_NowTime_give_today_in_solar()
    {
        Assert.Equal(ShamsiDate.MiladiToShamsi(DateTime.Now), ShamsiDate.NowDate());
        // The joined parts must equal NowDate, so NowMounth and NowDay must give two-digit text,
        // as the pattern below also demands.
        Assert.Equal(ShamsiDate.NowDate(), ShamsiDate.NowYear() + "/" + ShamsiDate.NowMounth() + "/" + ShamsiDate.NowDay());
        Assert.Matches(@"^\d{4}/\d{2}/\d{2}$", ShamsiDate.NowDate());
        // NowTime gives 24-hour hours and minutes, without seconds.
        Assert.Matches(@"^([01]\d|2[0-3]):[0-5]\d$", ShamsiDate.NowTime());
    }

    [Fact]
    public void IsForMatDate_tidies_a_solar_date()
    {
        // Spaces around the slashes are removed and month and day are padded. A two-digit year
        // gets 13 in front, so 85 becomes 1385.
        string input = "1385 / 3 / 7";
        Assert.True(ShamsiDate.IsForMatDate(ref input));
        Assert.Equal("1385/03/07", input);

        input = "85/3/7";
        Assert.True(ShamsiDate.IsForMatDate(ref input));
        Assert.Equal("1385/03/07", input);
    }

    /// <summary>
    /// Among these cases are a five-digit year, a letter in the year, month 13, day 32, a
    /// three-digit month and a missing part. In every case the ref input must come back untouched.
    /// </summary>
    [Theory]
    [InlineData("1401/1/1")]
    [InlineData("01385/3/7")]
    [InlineData("59/1/1")]
    [InlineData("13a5/3/7")]
    [InlineData("1385/13/1")]
    [InlineData("1385/1/32")]
    [InlineData("1385/001/1")]
    [InlineData("1385/1")]
    public void IsForMatDate_rejects_and_leaves_the_input_as_it_was(string given)
    {
        string input = given;
        Assert.False(ShamsiDate.IsForMatDate(ref input));
        Assert.Equal(given, input);
    }

    [Fact]
    public void FormatDate_pads_month_and_day()
    {
        // Month 1 and day 5 become 01 and 05, with or without slashes.
        Assert.Equal("1400/01/05", ShamsiDate.FormatDate(1400, 1, 5));
        Assert.Equal("14000105", ShamsiDate.FormatDateSlashless(1400, 1, 5));
    }

    [Fact]
    public void GetMonthName_names_the_first_and_last_month()
    {
        Assert.Equal("فروردين", ShamsiDate.GetMonthName(1));
        Assert.Equal("اسفند", ShamsiDate.GetMonthName(12));
    }
}
