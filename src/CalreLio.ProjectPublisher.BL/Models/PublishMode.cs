/*
 * Import or Link publishing; default(PublishMode) is Import, the first member.
 */
namespace CalreLio.ProjectPublisher.BL.Models
{
    public enum PublishMode
    {
        Import,
        Link
    }
}
