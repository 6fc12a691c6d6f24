/*
 * The outcome of publishing one task: its name, a description, and a TaskPublishStatus.
 */
namespace CalreLio.ProjectPublisher.BL.Models
{
    public class TaskPublishResult
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public TaskPublishStatus Status { get; set; }
    }
}
