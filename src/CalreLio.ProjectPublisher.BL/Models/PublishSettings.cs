/*
 * Options for a publish; holds only SetProjectDates, which is false unless set.
 */
namespace CalreLio.ProjectPublisher.BL.Models
{
    public class PublishSettings
    {
        public bool SetProjectDates { get; set; }
    }
}
