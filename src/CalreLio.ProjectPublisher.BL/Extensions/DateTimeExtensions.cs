/*
 * Converts wall-clock times in a named time zone to UTC; a null nullable value passes through as
 * null.
 */
using System;
using TimeZoneConverter;

namespace CalreLio.ProjectPublisher.BL.Extensions
{
    public static class DateTimeExtensions
    {
        public static DateTime? ToUtc(this DateTime? value, string timeZoneId)
        {
            if (!value.HasValue) return value;

            return value.Value.ToUtc(timeZoneId);
        }

        public static DateTime ToUtc(this DateTime value, string timeZoneId)
        {
            // Forcing Unspecified makes the value read as wall-clock time in the given zone,
            // whatever its original Kind was.
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(value, DateTimeKind.Unspecified), GetTimeZoneById(timeZoneId));
        }

        private static TimeZoneInfo GetTimeZoneById(string timeZoneId)
        {
            return TZConvert.GetTimeZoneInfo(timeZoneId);
        }
    }
}
