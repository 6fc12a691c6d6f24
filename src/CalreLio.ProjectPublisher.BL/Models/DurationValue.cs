/*
 * Carries a duration as a whole count of hours, with no fraction, plus an Elapsed flag.
 */
namespace CalreLio.ProjectPublisher.BL.Models
{
    public class DurationValue
    {
        public int Hours { get; set; }

        public bool Elapsed { get; set; }
    }
}
