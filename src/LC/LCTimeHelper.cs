using System;

namespace LC
{
public class LCTimeHelper
{
	private LCTimeHelper()
	{
	}

	/// <summary>
	/// The current time in UTC.
	/// </summary>
	public static DateTime currentDateTime {
		get {
			return DateTime.UtcNow;
		}
	}
}
}
