/*
 * Outcome of publishing one task: succeeded, skipped or failed.
 */
namespace CalreLio.ProjectPublisher.BL.Models
{
	public enum TaskPublishStatus
	{
		Success,
		Skipped,
		Failed
	}
}
