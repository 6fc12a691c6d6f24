/*
 * Pairs a TargetTask with error text for one item of a bulk result.
 */
namespace CalreLio.ProjectPublisher.BL.Models
{
    public class TargetTaskBulkResult
    {
        public TargetTask Task { get; set; }

        public string Error { get; set; }
    }
}
