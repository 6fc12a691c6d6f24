/*
 * Operations on target-side projects: reading, creating and updating them, linking and unlinking a
 * source project, and creating, updating, baselining and deleting tasks. Projects are addressed by
 * Guid, and every member is asynchronous and takes a cancellation token. Task creation, deletion
 * and calculation each come as a plain and an External pair, and the bulk calls return lists of
 * TargetTaskBulkResult.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;
using CalreLio.ProjectPublisher.BL.Models;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public interface ITargetProjectService
    {
        Task<List<TargetProject>> GetAll(CancellationToken cancellation);
        Task<TargetProject> Get(Guid targetProjectId, CancellationToken cancellation);
        /// <summary>
        /// Returns just the new project's Guid, not a TargetProject.
        /// </summary>
        Task<Guid> Create(ProjectCreationInformation creationInfo, CancellationToken cancellation);
        /// <summary>
        /// Two Update overloads: one takes a SourceProject, the other an explicit
        /// ProjectUpdateInformation.
        /// </summary>
        Task Update(Guid targetProjectId, SourceProject sourceProject, CancellationToken cancellation);
        Task Update(Guid targetProjectId, ProjectUpdateInformation updateInfo, CancellationToken cancellation);
        /// <summary>
        /// Link takes the whole TargetProject, while Unlink needs only its Guid.
        /// </summary>
        Task Link(TargetProject targetProject, SourceProject sourceProject, CancellationToken cancellation);
        Task Unlink(Guid targetProjectId, CancellationToken cancellation);
        /// <summary>
        /// Bulk creation; results come back as TargetTaskBulkResult items rather than tasks.
        /// </summary>
        Task<List<TargetTaskBulkResult>> CreateTasks(Guid targetProjectId, List<TaskCreationInformation> creationInfos, CancellationToken cancellation);
        Task<List<TargetTaskBulkResult>> CreateExternalTasks(Guid targetProjectId, List<TaskCreationInformation> creationInfos, CancellationToken cancellation);
        /// <summary>
        /// Single-task update that, unlike the bulk calls, returns the updated TargetTask.
        /// </summary>
        Task<TargetTask> UpdateTask(Guid targetProjectId, Guid taskId, TaskUpdateInformation updateInformation, CancellationToken cancellation);
        /// <summary>
        /// Predecessors have only an External bulk form here.
        /// </summary>
        Task<List<TargetTaskBulkResult>> SetExternalTaskPredecessors(Guid targetProjectId, List<TaskPredecessorsUpdateInformation> predecessorsUpdateInfos, CancellationToken cancellation);
        Task<List<TargetTaskBulkResult>> SetBaseline(Guid targetProjectId, List<TaskUpdateBaselineInformation> updateInfos, CancellationToken cancellation);
        Task<TargetKeyDate> CreateKeyDate(Guid targetProjectId, TargetKeyDate targetKeyDate, CancellationToken cancellation);
        Task DeleteAllTasks(Guid targetProjectId, CancellationToken cancellation);
        Task DeleteAllExternalTasks(Guid targetProjectId, CancellationToken cancellation);
        /// <summary>
        /// The project parameter here is named projectId, unlike the targetProjectId used
        /// elsewhere.
        /// </summary>
        Task Calculate(Guid projectId, SourceProject sourceProject, CancellationToken cancellation);
        Task CalculateExternal(Guid projectId, SourceProject sourceProject, CancellationToken cancellation);
        /// <summary>
        /// Takes both a source and a target project Guid and answers for that pair.
        /// </summary>
        Task<bool> IsTargetProjectLinked(Guid sourceProjectId, Guid targetProjectId, CancellationToken cancellation);
        Task<int> GetTaskCount(Guid targetProjectId, CancellationToken cancellation);
    }
}
