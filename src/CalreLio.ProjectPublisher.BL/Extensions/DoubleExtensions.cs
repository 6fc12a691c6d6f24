/*
 * Rounds a nullable double to a number of digits; null stays null, and midpoints round to even.
 */
using System;

namespace CalreLio.ProjectPublisher.BL.Extensions
{
    public static class DoubleExtensions
    {
        public static double? Round(this double? value, int digits)
        {
            if (!value.HasValue) return value;

            return Math.Round(value.Value, digits);
        }
    }
}
