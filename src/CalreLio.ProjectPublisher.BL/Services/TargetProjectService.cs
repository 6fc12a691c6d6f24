/*
 * Adapts the API project, task and key-date services to the publisher's target model. Reads map
 * API projects and tasks onto TargetProject and TargetTask, copying only a few properties. Writes
 * build the API's creation, link, calculation and update payloads from source-side models. Every
 * bulk task operation funnels its per-task results through GetTaskBulkResult, which flattens API
 * errors into one message. Update(SourceProject) first reads the target settings so it can convert
 * source dates to UTC in the configured time zone. It then reports each date through both the
 * logger and the progress service.
 */
using Microsoft.Extensions.Logging;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;
using CalreLio.ProjectPublisher.API.Client.Services;
using CalreLio.ProjectPublisher.API.Client.Services.Interfaces;
using CalreLio.ProjectPublisher.BL.Extensions;
using CalreLio.ProjectPublisher.BL.Models;
using CalreLio.ProjectPublisher.BL.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public class TargetProjectService : ITargetProjectService
    {
        private readonly IProjectService _projectService;
        private readonly ITaskService _taskService;
        private readonly IKeyDateService _keyDateService;
        private readonly ILogger _logger;
        private readonly ITargetSettingsService _settingsService;
        private readonly IProgressService _progressService;
        public TargetProjectService(
            IProjectService projectService,
            ITaskService taskService,
            IKeyDateService keyDateService,
            IProgressService progressService,
            ILogger logger,
            ITargetSettingsService settingsService)
        {
            _projectService = projectService;
            _taskService = taskService;
            _keyDateService = keyDateService;
            _progressService = progressService;
            _logger = logger;
            _settingsService = settingsService;
        }

        /// <summary>
        /// Source infos are copied entry by entry, and a project without them keeps a null list.
        /// The result is sorted by name with the default string comparer.
        /// </summary>
        public async Task<List<TargetProject>> GetAll(CancellationToken cancellation)
        {
            return (await _projectService.GetAll(cancellation))
                .Select(s => new TargetProject()
                {
                    Id = s.Id,
                    Name = s.Name,
                    StartDate = s.StartDate,
                    FinishDate = s.FinishDate,
                    SourceInfos = s.SourceInfos?.Select(sourceInfo => new TargetProjectSourceInfo()
                    {
                        ConnectionId = sourceInfo.ConnectionId,
                        Type = sourceInfo.Type,
                        Data = sourceInfo.Data
                    }).ToList()
                })
                .OrderBy(s => s.Name)
                .ToList();
        }

        /// <summary>
        /// Only Id and Name are copied; dates and source infos are left unset, unlike in GetAll.
        /// </summary>
        public async Task<TargetProject> Get(Guid targetProjectId, CancellationToken cancellation)
        {
            var project = await _projectService.Get(targetProjectId, cancellation);
            return new TargetProject()
            {
                Id = project.Id,
                Name = project.Name
            };
        }

        /// <summary>
        /// Sends the source project's Id and name as the link payload for the target project.
        /// </summary>
        public Task Link(TargetProject targetProject, SourceProject sourceProject, CancellationToken cancellation)
        {
            return _projectService.Link(targetProject.Id, new ProjectLinkCreationInformation()
            {
                ProjectId = sourceProject.Id,
                ProjectName = sourceProject.Name
            }, cancellation);
        }

        public async Task<Guid> Create(ProjectCreationInformation creationInfo, CancellationToken cancellation)
        {
            return (await _projectService.Create(creationInfo, cancellation)).Id;
        }

        /// <summary>
        /// The bulk methods below share one pattern: the task service returns per-task results, and
        /// GetTaskBulkResult converts them one for one.
        /// </summary>
        public async Task<List<TargetTaskBulkResult>> CreateTasks(Guid targetProjectId, List<TaskCreationInformation> creationInfos, CancellationToken cancellation)
        {
            var bulkResults = await _taskService.Create(targetProjectId, creationInfos, cancellation);
            return GetTaskBulkResult(bulkResults);
        }

        /// <summary>
        /// Same flow as CreateTasks, but through the task service's external-task call.
        /// </summary>
        public async Task<List<TargetTaskBulkResult>> CreateExternalTasks(Guid targetProjectId, List<TaskCreationInformation> creationInfos, CancellationToken cancellation)
        {
            var bulkResults = await _taskService.CreateExternal(targetProjectId, creationInfos, cancellation);
            return GetTaskBulkResult(bulkResults);
        }

        public async Task<List<TargetTaskBulkResult>> SetExternalTaskPredecessors(Guid targetProjectId, List<TaskPredecessorsUpdateInformation> predecessorsUpdateInfos, CancellationToken cancellation)
        {
            var bulkResults = await _taskService.SetExternalTaskPredecessors(targetProjectId, predecessorsUpdateInfos, cancellation);
            return GetTaskBulkResult(bulkResults);
        }

        public async Task<List<TargetTaskBulkResult>> SetBaseline(Guid targetProjectId, List<TaskUpdateBaselineInformation> updateInfos, CancellationToken cancellation)
        {
            var bulkResults = await _taskService.SetBaseline(targetProjectId, updateInfos, cancellation);
            return GetTaskBulkResult(bulkResults);
        }

        /// <summary>
        /// Maps each API bulk result to exactly one output entry, keeping order and count. A
        /// non-empty ErrorMessage wins; otherwise the messages in Errors are joined with newlines.
        /// For example, an empty ErrorMessage with errors "A" and "B" yields "A", a newline, then
        /// "B". An error with neither leaves Error null but still supplies its Id.
        /// </summary>
        private List<TargetTaskBulkResult> GetTaskBulkResult(List<TaskBulkResult> bulkResults)
        {
            var results = new List<TargetTaskBulkResult>();
            foreach (var bulkResult in bulkResults)
            {
                string? error = null;
                var id = Guid.Empty;
                // Error stays null and id stays Guid.Empty unless the API reported an error for
                // this entry.
                if (bulkResult.Error is not null)
                {
                    if (!string.IsNullOrEmpty(bulkResult.Error.ErrorMessage))
                    {
                        error = bulkResult.Error.ErrorMessage;
                    }
                    else if (bulkResult.Error.Errors?.Count > 0)
                    {
                        error = string.Join(Environment.NewLine, bulkResult.Error.Errors.Select(s => s.Message));
                    }
                    id = bulkResult.Error.Id;
                }
                // When the API returned no task data, a placeholder task carries only the Id taken
                // from the error. That Id is Guid.Empty when there was no error either.
                results.Add(new TargetTaskBulkResult
                {
                    Error = error,
                    Task = bulkResult.Data is null
                        ? new TargetTask { Id = id }
                        : ToTargetTask(bulkResult.Data)
                });
            }
            return results;
        }

        public async Task<TargetTask> UpdateTask(Guid targetProjectId, Guid taskId, TaskUpdateInformation updateInformation, CancellationToken cancellation)
        {
            var task = await _taskService.Update(targetProjectId, taskId, updateInformation, cancellation);
            return ToTargetTask(task);
        }

        /// <summary>
        /// The passed key date is mutated: it receives the Id the API assigned, and the same
        /// instance is returned. Only assignee Ids are sent.
        /// </summary>
        public async Task<TargetKeyDate> CreateKeyDate(Guid targetProjectId, TargetKeyDate targetKeyDate, CancellationToken cancellation)
        {
            var creationInfo = new KeyDateCreationInformation
            {
                Name = targetKeyDate.Name,
                AssignedTo = targetKeyDate.AssignedTo
                    .Select(s => new AssignmentCreationInformation { Id = s.Id })
                    .ToList()
            };
            var keyDate = await _keyDateService.Create(targetProjectId, creationInfo, cancellation);
            targetKeyDate.Id = keyDate.Id;
            return targetKeyDate;
        }

        public Task DeleteAllTasks(Guid targetProjectId, CancellationToken cancellation)
        {
            return _taskService.DeleteAll(targetProjectId, cancellation);
        }

        public Task DeleteAllExternalTasks(Guid targetProjectId, CancellationToken cancellation)
        {
            return _taskService.DeleteAllExternal(targetProjectId, cancellation);
        }

        public Task Unlink(Guid targetProjectId, CancellationToken cancellation)
        {
            return _projectService.Unlink(targetProjectId, cancellation);
        }

        /// <summary>
        /// Calculate and CalculateExternal send identical payloads built from the source project's
        /// Id, name and percent complete. They differ only in which task service call they make.
        /// </summary>
        public Task Calculate(Guid projectId, SourceProject sourceProject, CancellationToken cancellation)
        {
            var calcInfo = new ProjectCalculationInformation()
            {
                Id = sourceProject.Id,
                Name = sourceProject.Name,
                PercentComplete = sourceProject.PercentComplete
            };
            return _taskService.Calculate(projectId, calcInfo, cancellation);
        }

        public Task CalculateExternal(Guid projectId, SourceProject sourceProject, CancellationToken cancellation)
        {
            var calcInfo = new ProjectCalculationInformation()
            {
                Id = sourceProject.Id,
                Name = sourceProject.Name,
                PercentComplete = sourceProject.PercentComplete
            };
            return _taskService.CalculateExternal(projectId, calcInfo, cancellation);
        }

        /// <summary>
        /// Settings are read first because their time zone is needed to convert both dates.
        /// </summary>
        public async Task Update(Guid targetProjectId, SourceProject sourceProject, CancellationToken cancellation)
        {
            var settings = await _settingsService.Get(cancellation);
            var updateInfo = new ProjectUpdateInformation();

            // A missing date is not sent: the property stays unset in updateInfo, and a warning
            // goes to both the log and the progress display.
            if (sourceProject.StartDate is not null)
            {
                _logger.LogInformation("Project \"Start\" date processed");
                _progressService.SetProgress("Set project \"Start\" date");
                // ToUtc interprets the source date in the configured settings time zone.
                updateInfo.StartDate = sourceProject.StartDate.ToUtc(settings.Timezone);
            }
            else
            {
                _logger.LogWarning("Unable to set project \"Start\" date: source project does not have such value");
                _progressService.SetProgress("Unable to set project \"Start\" date: source project does not have such value");
            }

            if (sourceProject.FinishDate is not null)
            {
                _logger.LogInformation("Project \"Finish\" date processed");
                _progressService.SetProgress("Set project \"Finish\" date");
                updateInfo.FinishDate = sourceProject.FinishDate.ToUtc(settings.Timezone);
            }
            else
            {
                _logger.LogWarning("Unable to set project \"Finish\" date: source project does not have such value");
                _progressService.SetProgress("Unable to set project \"Finish\" date: source project does not have such value");
            }

            // The update is sent even when neither date was set.
            await _projectService.Update(targetProjectId, updateInfo, cancellation);
        }

        /// <summary>
        /// Forwards a caller-built payload unchanged, with no time-zone conversion, logging or
        /// progress reporting.
        /// </summary>
        public Task Update(Guid targetProjectId, ProjectUpdateInformation updateInfo, CancellationToken cancellation)
        {
            return _projectService.Update(targetProjectId, updateInfo, cancellation);
        }

        /// <summary>
        /// Returns true only when some source info of the target project has a type equal to
        /// ProjectSourceKeys.MppType, ignoring case. That entry must also carry a
        /// ProjectSourceKeys.ProjectId value that parses as a Guid equal to sourceProjectId. A
        /// project with no source infos, or with a non-Guid value, gives false.
        /// </summary>
        public async Task<bool> IsTargetProjectLinked(Guid sourceProjectId, Guid targetProjectId, CancellationToken cancellation)
        {
            var targetProject = await _projectService.Get(targetProjectId, cancellation);
            return targetProject.SourceInfos is not null
                && targetProject.SourceInfos.Any(s => ProjectSourceKeys.MppType.Equals(s.Type, StringComparison.OrdinalIgnoreCase)
                    && s.Data.TryGetValue(ProjectSourceKeys.ProjectId, out var strProjectId)
                    && Guid.TryParse(strProjectId, out var projectId) && projectId == sourceProjectId);
        }

        /// <summary>
        /// Fetches every task of the project and counts only those whose SourceType is exactly
        /// "Ppmx". The comparison is ordinal and case-sensitive, so "ppmx" or a null SourceType is
        /// not counted.
        /// </summary>
        public async Task<int> GetTaskCount(Guid targetProjectId, CancellationToken cancellation)
        {
            var tasks = await _taskService.GetAll(targetProjectId, cancellation);
            return tasks.Count(s => string.Equals(s.SourceType, "Ppmx"));
        }

        /// <summary>
        /// Copies only Id, Name and ExternalId; used for both bulk and single-task results.
        /// </summary>
        private TargetTask ToTargetTask(API.Client.Models.Task task)
        {
            return new TargetTask()
            {
                Id = task.Id,
                Name = task.Name,
                ExternalId = task.ExternalId
            };
        }
    }
}
