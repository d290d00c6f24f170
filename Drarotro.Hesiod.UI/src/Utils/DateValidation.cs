namespace Drarotro.Hesiod.UI.Utils
{
	/// <summary>
	/// Each method clamps its value into a fixed range instead of rejecting it, so out-of-range
	/// input never throws.
	/// </summary>
	public sealed class DateValidation
	{
		#region FUNCTIONS
		/// <summary>
		/// Validates a day
		/// </summary>
		/// <param name="day">The day value</param>
		/// <returns>The day value</returns>
		public static int ValidateDay(int day)
		{
			// The day is clamped to 1..31 whatever the month, so 31 still passes for February; for
			// example 40 gives 31 and 0 gives 1.
			if (day > 31)
			{
				return 31;
			}

			if (day < 1)
			{
				return 1;
			}

			return day;
		}
		
		/// <summary>
		/// Validates a month
		/// </summary>
		/// <param name="month">The month value</param>
		/// <returns>The month value</returns>
		public static int ValidateMonth(int month)
		{
			// For example, 13 gives 12 and -3 gives 1.
			if (month > 12)
			{
				return 12;
			}

			if (month < 1)
			{
				return 1;
			}

			return month;
		}

		/// <summary>
		/// Validates a year
		/// </summary>
		/// <param name="year">The year value</param>
		/// <returns>The year value</returns>
		public static int ValidateYear(int year)
		{
			// Years are kept between 1 and 999999; for example 1000000 gives 999999 and 0 gives 1.
			if (year > 999999)
			{
				return 999999;
			}

			if (year < 1)
			{
				return 1;
			}

			return year;
		}
		#endregion FUNCTIONS

	}
}
