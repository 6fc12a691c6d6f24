/*
 * Reads the current source project, its resources and its tasks, supplies default field mappings,
 * and saves a project back.
 */
using CalreLio.ProjectPublisher.BL.Models;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public interface ISourceProjectService
    {
        Task<SourceProject> GetCurrentProject(CancellationToken cancellation);
        /// <summary>
        /// Unlike the project and task readers, this one is synchronous and takes no cancellation
        /// token.
        /// </summary>
        List<SourceResource> GetCurrentProjectResources();
        Task<List<SourceTask>> GetCurrentProjectTasks(CancellationToken cancellation);
        List<FieldMapping> GetDefaultFieldMappings();
        Task Save(SourceProject project, CancellationToken cancellation);
    }
}
