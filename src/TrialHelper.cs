using WeldaLio.Constants;
using TrialDimension = WeldaLio.Constants.Dimension;

/// <summary>
/// Contains helper methods for trial settings.
/// </summary>
public sealed class TrialHelper
{
    /// <summary>
    /// Gets the resource keys for the given language.
    /// </summary>
    /// <param name="language">The language.</param>
    public static string[] GetLanguageResourceKeys(Language language)
    {
        // Only English and Russian have keys. Any other language gets an empty array rather than
        // null, so callers can iterate without a check.
        switch (language)
        {
            case Language.English:
                return new string[] { "EnglishKey1", "EnglishKey2", "EnglishKey3", "EnglishKey4", "EnglishKey5" };
            case Language.Russian:
                return new string[] { "RussianKey1", "RussianKey2", "RussianKey3", "RussianKey4", "RussianKey5" };
            default:
                return new string[0];
        }
    }

    /// <summary>
    /// Scales the value given in the given dimension to minutes.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="dimension">The dimension of the value.</param>
    public static int ScaleToMinutes(int value, TrialDimension dimension)
    {
        switch (dimension)
        {
            case TrialDimension.Minutes:
                return value;
            case TrialDimension.Hours:
                return value * 60;
            case TrialDimension.Days:
                return value * 60 * 24;
            case TrialDimension.Weeks:
                return value * 60 * 24 * 7;
            case TrialDimension.Months:
                // A month is a twelfth of a 365-day year: 525600 / 12 = 43800 minutes. Convert
                // divides by the same number, so 1 month scales to 43800 and converts back to 1.
                return (int)(value * 60 * 24 * 365 / 12d);
            default:
                return value;
        }
    }

    /// <summary>
    /// Converts the value given in minutes to the given dimension.
    /// </summary>
    /// <param name="value">The value in minutes.</param>
    /// <param name="dimension">The target dimension.</param>
    public static int ConvertFromMinutes(int value, TrialDimension dimension)
    {
        return Convert(value, TrialDimension.Minutes, dimension);
    }

    private static int Convert(int value, TrialDimension source, TrialDimension target)
    {
        int minutes = ScaleToMinutes(value, source);
        int result = minutes;
        // Integer division truncates, so 90 minutes gives 1 hour and 1439 minutes gives 0 days. An
        // unlisted target leaves the value in minutes.
        switch (target)
        {
            case TrialDimension.Minutes:
                result = minutes;
                break;
            case TrialDimension.Hours:
                result = minutes / 60;
                break;
            case TrialDimension.Days:
                result = minutes / 1440;
                break;
            case TrialDimension.Weeks:
                result = minutes / 10080;
                break;
            case TrialDimension.Months:
                result = minutes / 43800;
                break;
        }
        return result;
    }
}
