/*
 * Formats numbers for display: thousands with commas regardless of culture (12345 gives 12,345),
 * and seconds as mm:ss (125.9 gives 02:05).
 */
using System.Globalization;

public static class Converter
{
    public static string GetThousandsFormatted(int value)
    {
        return value.ToString("#,0", CultureInfo.InvariantCulture);
    }

    public static string GetFormattedMinutesAndSeconds(float seconds)
    {
        int totalSeconds = (int)seconds;
        return string.Format("{0:00}:{1:00}", totalSeconds / 60, totalSeconds % 60);
    }
}
