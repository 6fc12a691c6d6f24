/*
 * Task endpoints for one project, each a thin call to the base class's GET, POST, PATCH or DELETE
 * helpers with a project-scoped relative path. Methods with External in their name run the same
 * operation under an extra "mppFile" path segment. Models.Task is written out because the bare
 * Task here resolves to the threading Task type, not the task model.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;
using CalreLio.ProjectPublisher.API.Client.Services.Interfaces;

namespace CalreLio.ProjectPublisher.API.Client.Services
{
    /// <summary>
    /// Tasks API for managing tasks.
    /// </summary>
    public class TaskService : BaseService, ITaskService
    {
        public TaskService(ILogger logger, IRequestService requestService, IAuthorizationProvider authorizationProvider)
            : base(logger, requestService, authorizationProvider)
        {
        }

        /// <summary>
        /// Sends the whole list in one POST to the bulk create path and returns the server's list
        /// of per-item results, each with data or an error.
        /// </summary>
        public Task<List<TaskBulkResult>> Create(Guid projectId, List<TaskCreationInformation> creationInfos,
            CancellationToken cancellation)
        {
            return SendPost<List<TaskCreationInformation>, List<TaskBulkResult>>(
                $"projects/{projectId}/tasks/bulk/create", creationInfos, cancellation);
        }

        /// <summary>
        /// Same body and result type as Create, sent under the "mppFile" path.
        /// </summary>
        public Task<List<TaskBulkResult>> CreateExternal(Guid projectId, List<TaskCreationInformation> creationInfos,
            CancellationToken cancellation)
        {
            return SendPost<List<TaskCreationInformation>, List<TaskBulkResult>>(
                $"projects/{projectId}/mppFile/tasks/bulk/create", creationInfos, cancellation);
        }

        /// <summary>
        /// Issues a DELETE on the project's task collection, with no body and no result.
        /// </summary>
        public Task DeleteAll(Guid projectId, CancellationToken cancellation)
        {
            return SendDelete($"projects/{projectId}/tasks", cancellation);
        }

        public Task DeleteAllExternal(Guid projectId, CancellationToken cancellation)
        {
            return SendDelete($"projects/{projectId}/mppFile/tasks", cancellation);
        }

        /// <summary>
        /// The PATCH body serializes its attributes under "updates"; the returned task is the
        /// deserialized response.
        /// </summary>
        public Task<Models.Task> Update(Guid projectId, Guid taskId, TaskUpdateInformation updateInfo,
            CancellationToken cancellation)
        {
            return SendPatch<TaskUpdateInformation, Models.Task>($"projects/{projectId}/tasks/{taskId}", updateInfo,
                cancellation);
        }

        /// <summary>
        /// The object result type discards the response payload; callers only await completion.
        /// </summary>
        public Task Calculate(Guid projectId, ProjectCalculationInformation calculationInfo,
            CancellationToken cancellation)
        {
            return SendPost<ProjectCalculationInformation, object>($"projects/{projectId}/tasks/calculate",
                calculationInfo, cancellation);
        }

        public Task CalculateExternal(Guid projectId, ProjectCalculationInformation calculationInfo,
            CancellationToken cancellation)
        {
            return SendPost<ProjectCalculationInformation, object>($"projects/{projectId}/mppFile/tasks/calculate",
                calculationInfo, cancellation);
        }

        /// <summary>
        /// GET on the same collection path that DeleteAll deletes.
        /// </summary>
        public Task<List<Models.Task>> GetAll(Guid projectId, CancellationToken cancellation)
        {
            return SendGet<List<Models.Task>>($"projects/{projectId}/tasks", cancellation);
        }

        /// <summary>
        /// PATCH of many tasks' baseline values in one request, each item keyed by "taskId".
        /// </summary>
        public Task<List<TaskBulkResult>> SetBaseline(Guid projectId,
            List<TaskUpdateBaselineInformation> setBaselineInfos, CancellationToken cancellation)
        {
            return SendPatch<List<TaskUpdateBaselineInformation>, List<TaskBulkResult>>(
                $"projects/{projectId}/tasks/bulk/baseline", setBaselineInfos, cancellation);
        }

        /// <summary>
        /// PATCH of predecessor lists under the "mppFile" path, each item keyed by "id".
        /// </summary>
        public Task<List<TaskBulkResult>> SetExternalTaskPredecessors(Guid projectId,
            List<TaskPredecessorsUpdateInformation> predecessorsUpdateInfo, CancellationToken cancellation)
        {
            return SendPatch<List<TaskPredecessorsUpdateInformation>, List<TaskBulkResult>>(
                $"projects/{projectId}/mppFile/tasks/bulk/predecessors", predecessorsUpdateInfo, cancellation);
        }
    }
}
