/*
 * Publishes a source project into a target project under given settings, returning the resulting
 * target project asynchronously and with cancellation.
 */
using CalreLio.ProjectPublisher.BL.Models;
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public interface IPublishService
    {
        Task<TargetProject> Publish(SourceProject sourceProject, TargetProject targetProject, PublishSettings settings, CancellationToken cancellation);
    }
}
