/*
 * Import variant of the shared publish workflow. It replaces every task in the target project with
 * ordinary tasks built from the current source project. It sets each of the five flag properties
 * to the opposite of PublishService's value, and it never links the source and target projects.
 * The overrides below supply the deletion, project update, task selection, creation, predecessor
 * and baseline steps that BasePublishService declares.
 */
using Microsoft.Extensions.Logging;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;
using CalreLio.ProjectPublisher.API.Client.Services;
using CalreLio.ProjectPublisher.BL.Models;
using CalreLio.ProjectPublisher.BL.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public class ImportService : BasePublishService
    {
        protected override bool LinkResources => false;
        protected override bool GenerateNewTaskIds => true;
        protected override bool LimitTaskHierarchy => true;
        protected override bool SetBaselineFields => true;
        protected override bool SetElapsedDuration => false;

        public ImportService(ILogger logger, IProgressService progressService, IUserService userService,
            ISourceProjectService sourceProjectService, ITargetProjectService targetProjectService,
            ITargetResourceService targetResourceService, ITargetFieldService targetFieldService,
            ITargetSettingsService targetSettingsService)
            : base(logger, progressService, userService, sourceProjectService, targetProjectService,
                targetResourceService, targetFieldService, targetSettingsService)
        {
        }

        protected override async Task DeleteTasks(SourceProject sourceProject,
            TargetProject targetProject, CancellationToken cancellation)
        {
            // Progress is reported before the deletion call, so the UI shows the step while it
            // runs.
            _progressService.SetProgress("Delete tasks", PublishStepProgress.DeleteTasks);
            _logger.LogInformation("Delete tasks in project {projectName}", targetProject.Name);

            // Removes all tasks, whatever their origin, so the import starts from an empty target
            // plan.
            await _targetProjectService.DeleteAllTasks(targetProject.Id, cancellation);
        }


        protected override async Task UpdateProject(SourceProject sourceProject, TargetProject targetProject,
            PublishSettings settings,
            CancellationToken cancellation)
        {
            // Project attributes change only when SetProjectDates is on; otherwise the target
            // project is left as it is.
            if (settings.SetProjectDates)
            {
                _logger.LogInformation("Update project");
                await _targetProjectService.Update(targetProject.Id, sourceProject, cancellation);
            }
        }

        protected override async Task<List<SourceTask>> GetSourceTasksToProcess(CancellationToken cancellation)
        {
            var sourceTasks = await _sourceProjectService.GetCurrentProjectTasks(cancellation);
            // The first task is taken as the root and left out. On an empty list the indexer
            // throws ArgumentOutOfRangeException.
            var rootTask = sourceTasks[0];
            sourceTasks = sourceTasks.Skip(1).ToList();

            // Delete parents of first level tasks
            foreach (var sourceTask in sourceTasks)
            {
                // Example: if the root has Id 0, a task with ParentId 0 becomes top-level (null
                // parent), while a task under it keeps its own parent.
                if (sourceTask.ParentId == rootTask.Id)
                {
                    sourceTask.ParentId = null;
                }
            }

            return sourceTasks;
        }

        protected override async Task<List<TargetTaskBulkResult>> CreateTasks(TargetProject targetProject, List<TaskCreationInformation> creationInfos, CancellationToken cancellation)
        {
            foreach (var creationInfo in creationInfos)
            {
                // When start, due and duration are all present, due is dropped, so only start and
                // duration are sent. A task missing any of the three keeps all its attributes.
                if (creationInfo.Attributes.ContainsKey(TaskFields.TargetStartField) &&
                    creationInfo.Attributes.ContainsKey(TaskFields.TargetDueField) &&
                    creationInfo.Attributes.ContainsKey(TaskFields.TargetDurationField))
                {
                    creationInfo.Attributes.Remove(TaskFields.TargetDueField);
                }
            }

            // Creates regular tasks, unlike PublishService, which creates external ones.
            return await _targetProjectService.CreateTasks(targetProject.Id, creationInfos, cancellation);
        }

        protected override Task SetTaskPredecessors(Guid targetProjectId, Guid targetTaskId,
            List<PredecessorCreationInfo> predecessors, CancellationToken cancellation)
        {
            // Predecessors go out as a plain task update, one request per task, with no other
            // fields set.
            var updateInfo = new TaskUpdateInformation
            {
                Predecessor = predecessors
            };

            return _targetProjectService.UpdateTask(targetProjectId, targetTaskId, updateInfo, cancellation);
        }

        protected override async Task<List<TargetTaskBulkResult>> SetTasksBaseline(TargetProject targetProject,
            List<TaskUpdateBaselineInformation> updateInfos, CancellationToken cancellation)
        {
            // Baselines are supported here, matching SetBaselineFields being true.
            return await _targetProjectService.SetBaseline(targetProject.Id, updateInfos, cancellation);
        }
    }
}
