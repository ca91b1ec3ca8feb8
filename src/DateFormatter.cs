/*
 * Formats a date with a pattern string from ResourceKeyDecoder.GetString under a fixed numeric
 * key.
 */
using System;

public static class DateFormatter
{
    public static string FormatDate(DateTime date)
    {
        return date.ToString(FormatPattern());
    }

    private static string FormatPattern()
    {
        return ResourceKeyDecoder.GetString(-1133751243);
    }
}
