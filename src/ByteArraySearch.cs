/*
 * Finds byte patterns by comparing the pattern at each position in turn, and extracts the bytes
 * lying between a start marker and a nearby end marker. IndexOf and ExtractBetween both go through
 * Search, which can stop after a given distance from its start.
 */
using System;
using System.Windows.Forms;

static class ByteArraySearch
{
    static bool Matches(byte[] array, byte[] compare, int offset)
    {
        for (int check = 0; check < compare.Length; check++)
        {
            if (array[check + offset] != compare[check])
                return false;
        }
        return true;
    }

    public static int IndexOf(byte[] array, byte[] compare)
    {
        return ByteArraySearch.Search(0, array, compare, -1);
    }

    private static int Search(int start, byte[] array, byte[] compare, int maxDistance)
    {
        // The bound is the last index where the pattern still fits, e.g. array length 10 and
        // pattern length 3 give indices 0 to 7.
        for (int index = start; index < array.Length - compare.Length + 1; index++)
        {
            // A maxDistance of zero or less means no limit; IndexOf passes -1.
            if (maxDistance > 0 && index - start > maxDistance)
            {
                return -1;
            }

            if (Matches(array, compare, index))
            {
                return index;
            }
        }
        return -1;
    }

    public static byte[] ExtractBetween(byte[] array, byte[] start, byte[] end, int interval)
    {
        int at = 0, startMatch = 0, endMatch = 0;

        while (true)
        {

            startMatch = ByteArraySearch.Search(at, array, start, -1);
            if (startMatch < 0)
            {
                return null;
            }
            int newStart = startMatch + start.Length;

            // The end marker must begin within end.Length + interval bytes after the start marker.
            endMatch = ByteArraySearch.Search(newStart, array, end, end.Length + interval);
            if (endMatch > 0)
            {
                int length = endMatch - newStart;
                byte[] result = new byte[length];
                Array.Copy(array, newStart, result, 0, length);
                return result;
            }

            // With no end marker close enough, the search resumes just after this start marker;
            // null is returned once no start marker remains.
            at = startMatch + start.Length;
        }
    }
}
