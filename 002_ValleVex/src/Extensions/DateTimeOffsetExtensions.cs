namespace ValleVex.Extensions
{
	using System;
	using System.Globalization;

	public static class DateTimeOffsetExtensions
	{
		public static DateTimeOffset ParseInvariantDateTimeOffsetAsUtc(this string dateTime)
		{
			// Text without an offset is read as UTC; an explicit offset in the text is kept.
			return DateTimeOffset.Parse(dateTime, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
		}

		/// <summary>
		/// Returns the ISO8601 string representation of a datetimeoffset in UTC.
		/// </summary>
		public static string ToISO8601(this DateTimeOffset dateTimeOffset)
		{
			// The round-trip pattern after conversion always ends in +00:00.
			return dateTimeOffset.ToUniversalTime().ToString("o");
		}
	}
}
