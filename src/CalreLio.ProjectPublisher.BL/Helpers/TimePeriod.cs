namespace CalreLio.ProjectPublisher.BL.Helpers
{
    /// <summary>
    /// Immutable pair of a coefficient and the abbreviations that select it. The params array is
    /// stored as passed, not copied.
    /// </summary>
    public struct TimePeriod
    {
        public TimePeriod(double coefficient, params string[] abbreviations)
        {
            Coefficient = coefficient;
            Abbreviations = abbreviations;
        }

        /// <summary>
        /// Working minutes in one elapsed minute of the period (8 hours a day, 5 days a week, 20 days a month).
        /// </summary>
        public double Coefficient { get; }

        public string[] Abbreviations { get; }
    }
}
