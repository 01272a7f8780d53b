using System.Globalization;

public static class Conversion {
	
	/// <summary>
	/// Thousands separators, e.g. 1234567 gives "1,234,567" and -1234 gives "-1,234".
	/// </summary>
	public static string AddCommas(int number)
	{
		return number.ToString("#,0", CultureInfo.InvariantCulture);
	}
}
