namespace ValleVex.Extensions
{
	using System;

	/// <summary>
	/// Provides a default DateTime for initialization that SQL Server accepts, unlike "0001-01-01".
	/// </summary>
	public class DateTimeInitialization
	{
		/// <summary>
		/// A safe default datetime that can pass SQL server OK.
		/// </summary>
		public static DateTime GetSafeSqlDefaultDateTime()
		{
			// Its Kind is Unspecified.
			return new DateTime(1900, 01, 01);
		}
	}
}
