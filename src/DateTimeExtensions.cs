/*
 * Converts a DateTime to whole seconds since the Unix epoch, dropping any fractional part.
 */
using System;


public static class DateTimeExtensions
{
    public static long TotalSeconds(this DateTime dateTime)
    {
        return (long)(dateTime - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }
}
