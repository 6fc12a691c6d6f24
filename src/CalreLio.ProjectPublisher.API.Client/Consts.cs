namespace CalreLio.ProjectPublisher.API.Client
{
    /// <summary>
    /// Client constants.
    /// </summary>
    public static class Consts
    {
        /// <summary>
        /// Name of http client.
        /// </summary>
        public const string HttpClientName = "NorneLinApiClient";
        /// <summary>
        /// Name of system.
        /// </summary>
        public const string SystemName = "Project Desktop";

        public const int MaximumTaskLevel = 10;
    }

    /// <summary>
    /// These are const, so other assemblies compile the values in; changing one means rebuilding
    /// those assemblies too.
    /// </summary>
    public static class RetryHttpMessageSettings
    {
        public const int RetryCount = 5;
        public const int RetryDelaySeconds = 5;
        public const double RetryCommonRatio = 1.2;
    }
}
