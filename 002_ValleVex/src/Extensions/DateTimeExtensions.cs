/*
 * Formats DateTime values as fixed-pattern or culture-dependent strings, computes week, month,
 * year and hour spans between two dates, and trims, clamps or enumerates dates. Most members stand
 * alone; the ISO week methods share the same day-shifting step, the distinct-week count builds on
 * MondayOfWeek, the second-level equality check builds on StripMilliseconds, and the end-of-day
 * helpers pair EndOfDay with ChangeTime and IsEndOfDay with the constant below.
 */
namespace ValleVex.Extensions
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;

	public static class DateTimeExtensions
	{
		/// <summary>
		/// Equals 86399 seconds, so IsEndOfDay is true for any time from 23:59:59.000 onward.
		/// </summary>
		private const double OneSecondLessThanADay = 1.0 * 60 * 60 * 24 - 1;

		public static string ToISO8601(this DateTime dateTime)
		{
			// The invariant culture keeps the digits and separators the same whatever the thread
			// culture is.
			return dateTime.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
		}

		public static string ToISO8601FileName(this DateTime dateTime)
		{
			// Hyphens replace the time colons, which many file systems reject in names.
			return dateTime.ToString("yyyy-MM-ddTHH-mm-ss", CultureInfo.InvariantCulture);
		}

		public static string ToIso8601DateTime(this DateTime dateTime)
		{
			return dateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		public static string ToShortDateTime(this DateTime dateTime)
		{
			// Uses the current culture's short patterns, so the output changes with the thread
			// culture.
			return dateTime.ToShortDateString() + " " + dateTime.ToShortTimeString();
		}

		public static string ToIso8601Date(this DateTime dateTime)
		{
			return dateTime.ToString("yyyy-MM-dd");
		}

		public static string ToIso8601Month(this DateTime dateTime)
		{
			return dateTime.ToString("yyyy-MM");
		}

		public static string ToIso8601Year(this DateTime dateTime)
		{
			return dateTime.ToString("yyyy");
		}

		/// <summary>
		/// Formats DateTime with the general short date and time pattern, without seconds.
		/// </summary>
		public static string ToStringWithoutSeconds(this DateTime dateTime)
		{
			return dateTime.ToString("g");
		}

		public static string ToIso8601Week(this DateTime date)
		{
			var calendar = CultureInfo.InvariantCulture.Calendar;
			var day = calendar.GetDayOfWeek(date);

			// Moving Monday to Wednesday forward three days lands on the Thursday to Saturday of
			// the same week, so the .NET FirstFourDayWeek count matches the ISO week.
			if (day >= DayOfWeek.Monday && day <= DayOfWeek.Wednesday)
			{
				date = date.AddDays(3);
			}

			var week = calendar.GetWeekOfYear(date, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

			var year = date.Year;

			// When 1 January is a Friday, it belongs to the previous year's last week;
			// GetWeekOfYear gives 53 with month 1, so the year drops by one.
			if (week >= 52 && date.Month == 1)
			{
				year--;
			}

			return year.ToString() + "-W" + week.ToString("00");
		}

		public static int GetWeekNumber(this DateTime date)
		{
			var calendar = CultureInfo.InvariantCulture.Calendar;
			var day = calendar.GetDayOfWeek(date);

			if (day >= DayOfWeek.Monday && day <= DayOfWeek.Wednesday)
			{
				date = date.AddDays(3);
			}
			// Returns only the number, without the year adjustment that ToIso8601Week makes.
			return calendar.GetWeekOfYear(date, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
		}

		public static DateTime MondayOfWeek(this DateTime date)
		{
			// Maps Monday to 0 through Sunday to 6; for Sunday, (0 + 6) % 7 gives 6, so six days
			// are subtracted.
			var dayOfWeek = ((int)date.DayOfWeek + 6) % 7;

			return date.Date.AddDays(-dayOfWeek);
		}

		public static int TotalDistinctWeeksTo(this DateTime from, DateTime to)
		{
			from = from.MondayOfWeek();
			to = to.MondayOfWeek();
			var difference = to - from;
			// Both ends are Mondays at midnight, so the day count is a multiple of 7; a Sunday to
			// the next Monday gives 1.
			return (int)difference.TotalDays / 7;
		}

		public static int TotalDistinctMonthsTo(this DateTime from, DateTime to)
		{
			// January to March of one year gives 2; December to the next January gives 1.
			return GetMonthOrdinal(to) - GetMonthOrdinal(from);
		}

		private static int GetMonthOrdinal(DateTime date)
		{
			return date.Year * 12 + (date.Month - 1);
		}

		public static int TotalDistinctYearsTo(this DateTime from, DateTime to)
		{
			// Counts year boundaries crossed, so 31 December to the next 1 January gives 1.
			return to.Year - from.Year;
		}

		public static int TotalDistinctHoursTo(this DateTime from, DateTime to)
		{
			var difference = to - from;
			// The cast truncates toward zero, so 90 minutes gives 1 and minus 90 minutes gives -1.
			return (int)difference.TotalHours;
		}

		/// <summary>
		/// Will calculate if two dates are equal to the second, useful for checking if test results are correct
		/// </summary>
		public static bool IsEqualToTheSecondOf(this DateTime first, DateTime second)
		{
			first = first.StripMilliseconds();
			second = second.StripMilliseconds();
			return first.Equals(second);
		}

		public static DateTime StripMilliseconds(this DateTime value)
		{
			// The Kind of the input is not passed on.
			return new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, value.Second);
		}

		public static IEnumerable<DateTime> To(this DateTime startDate, DateTime endDate)
		{
			var date = startDate;
			// Inclusive of endDate and lazy; yields nothing when startDate is later than endDate.
			while (date <= endDate)
			{
				yield return date;
				date = date.AddDays(1);
			}
		}

		public static bool IsInRange(this DateTime time, DateTime start, DateTime end)
		{
			// Half-open range: a time equal to end is outside it.
			return time >= start && time < end;
		}

		/// <summary>
		/// time is kept between the minimum and maximum values
		/// </summary>
		public static DateTime MinMax(this DateTime time, DateTime minimum, DateTime maximum)
		{
			// Equal bounds are allowed and return that bound.
			if (minimum > maximum)
			{
				throw new ArgumentException("Minimum value is larger that maximum.", nameof(minimum));
			}

			var result = time;

			if (result < minimum)
			{
				result = minimum;
			}
			else if (result > maximum)
			{
				result = maximum;
			}

			return result;
		}

		/// <summary>
		/// Returns a DateTime with the hours, minutes, seconds etc replaced with the max possible values for that day.
		/// </summary>
		public static DateTime EndOfDay(this DateTime date)
		{
			return date.ChangeTime(23, 59, 59, 999);
		}

		public static DateTime ChangeTime(this DateTime date, int hours = 0, int minutes = 0, int seconds = 0, int milliseconds = 0)
		{
			// Keeps the Kind; out-of-range parts make the constructor throw.
			return new DateTime(date.Year, date.Month, date.Day, hours, minutes, seconds, milliseconds, date.Kind);
		}

		public static bool IsStartOfDay(this DateTime date)
		{
			// True only at exactly midnight.
			return date.TimeOfDay.TotalSeconds == 0;
		}

		public static bool IsEndOfDay(this DateTime date)
		{
			return date.TimeOfDay.TotalSeconds >= OneSecondLessThanADay;
		}

		/// <summary>
		/// Returns the formatted quarter.
		/// </summary>
		public static string ToQuarter(this DateTime dateTime)
		{
			// Month 5 gives (4 / 3) + 1 = 2, so "yyyy-Q2".
			var quarterNum = (dateTime.Month - 1) / 3 + 1;
			return $"{dateTime.ToIso8601Year()}-Q{quarterNum}";
		}
	}
}
