/*
 * Formats DateTime values as timestamp or display text, and parses timestamp strings back into
 * DateTime values.
 */
using System;

public static class DateTimeExtensions
{
    public static string TimeStamp(this DateTime dt)
    {
        return dt.ToString("yyyy-MM-ddTHH\\:mm\\:ss.fffZ");		//ISO-8601 date/time format
    }

    public static string DateTimeDisplayString(this DateTime dateTime)
    {
        return String.Format("{0} {1}", dateTime.ToShortDateString(), dateTime.ToShortTimeString());
    }

    public static DateTime Parse8601DateTime(string dateTimeString)
    {
        DateTime dt = DateTime.MinValue;
        // Strings without a zone are read as UTC; if parsing fails, TryParse sets dt to
        // DateTime.MinValue and that is returned.
        DateTime.TryParse(dateTimeString, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal, out dt);
        return dt;
    }

}
