/*
 * Cuts a string to at most length characters; null, empty and already short strings come back
 * unchanged.
 */
namespace CalreLio.ProjectPublisher.BL.Extensions
{
    public static class StringExtensions
    {
        public static string TrimLength(this string str, int length)
        {
            return !string.IsNullOrEmpty(str) && str.Length > length
                ? str.Substring(0, length)
                : str;
        }
    }
}
