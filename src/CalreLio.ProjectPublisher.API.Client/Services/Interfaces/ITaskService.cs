/*
 * Contract for task operations inside one project, with every call keyed by projectId. Creation,
 * delete-all and calculation each come in an internal variant and an External variant. The bulk
 * methods take lists of inputs and return lists of TaskBulkResult.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using CalreLio.ProjectPublisher.API.Client.Models;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;
using Task = System.Threading.Tasks.Task;

namespace CalreLio.ProjectPublisher.API.Client.Services.Interfaces
{
    public interface ITaskService
    {
        Task<List<TaskBulkResult>> Create(
            Guid projectId,
            List<TaskCreationInformation> creationInfos,
            CancellationToken cancellation);

        Task<List<TaskBulkResult>> CreateExternal(
            Guid projectId,
            List<TaskCreationInformation> creationInfos,
            CancellationToken cancellation);

        /// <summary>
        /// Updates a single task by taskId and returns the model task, not a bulk result.
        /// </summary>
        Task<Models.Task> Update(Guid projectId, Guid taskId, TaskUpdateInformation updateInfo,
            CancellationToken cancellation);

        Task DeleteAll(Guid projectId, CancellationToken cancellation);

        Task DeleteAllExternal(Guid projectId, CancellationToken cancellation);

        Task Calculate(Guid projectId, ProjectCalculationInformation calculationInfo, CancellationToken cancellation);

        Task CalculateExternal(Guid projectId, ProjectCalculationInformation calculationInfo, CancellationToken cancellation);

        Task<List<Models.Task>> GetAll(Guid projectId, CancellationToken cancellation);

        Task<List<TaskBulkResult>> SetBaseline(Guid projectId, List<TaskUpdateBaselineInformation> setBaselineInfos,
            CancellationToken cancellation);

        Task<List<TaskBulkResult>> SetExternalTaskPredecessors(Guid projectId, List<TaskPredecessorsUpdateInformation> predecessorsUpdateInfo, CancellationToken cancellation);
        
    }
}
