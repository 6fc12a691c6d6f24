/*
 * Publish variant of the shared workflow. It pushes the current source project's tasks into the
 * target project as external tasks. On the first publish it links the target project to the source
 * project and saves the target ID on the source project. Later publishes recognise the link
 * through the target project's source infos and then delete and recreate only the external tasks.
 * Compared with ImportService, it links resources, keeps source task IDs, sets elapsed duration,
 * recalculates through CalculateExternal and does not support baselines.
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
    public class PublishService : BasePublishService
    {
        protected override bool LinkResources => true;
        protected override bool GenerateNewTaskIds => false;
        protected override bool LimitTaskHierarchy => false;
        protected override bool SetBaselineFields => false;
        protected override bool SetElapsedDuration => true;

        public PublishService(ILogger logger, IProgressService progressService, IUserService userService,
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
            // Deletion runs only for an already linked project, so the first publish into a
            // project removes nothing.
            if (IsProjectLinked(sourceProject, targetProject))
            {
                _progressService.SetProgress("Delete tasks", PublishStepProgress.DeleteTasks);
                _logger.LogInformation("Delete external tasks in project {projectName}", targetProject.Name);

                // Only external tasks are removed, unlike ImportService, which deletes all tasks.
                await _targetProjectService.DeleteAllExternalTasks(targetProject.Id, cancellation);
            }
        }

        protected override async Task UpdateProject(SourceProject sourceProject, TargetProject targetProject,
            PublishSettings settings,
            CancellationToken cancellation)
        {
            if (!IsProjectLinked(sourceProject, targetProject))
            {
                _progressService.SetProgress("Link project", PublishStepProgress.LinkProject);
                _logger.LogInformation(
                    "Link target project {targetProjectName} with source project {sourceProjectName}",
                    targetProject.Name, sourceProject.Name);
                // The link is made on the target side first; the source project is updated and
                // saved only after Link succeeds, so a failed link leaves the source unchanged.
                await _targetProjectService.Link(targetProject, sourceProject, cancellation);
                // Storing the target ID on the source project lets the source record which target
                // it was published to.
                sourceProject.ConnectedTargetProjectId = targetProject.Id;
                await _sourceProjectService.Save(sourceProject, cancellation);
            }
            else
            {
                _logger.LogInformation(
                    "Target project {targetProjectName} has already been linked to {sourceProjectName}",
                    targetProject.Name, sourceProject.Name);
            }

            // Date updates are independent of linking and happen on every publish when
            // SetProjectDates is on.
            if (settings.SetProjectDates)
            {
                _logger.LogInformation("Update project");
                await _targetProjectService.Update(targetProject.Id, sourceProject, cancellation);
            }
        }

        private bool IsProjectLinked(SourceProject sourceProject, TargetProject targetProject)
        {
            // Linked means some source info has type MppType (ignoring case) and a ProjectId entry
            // that parses as a Guid equal to the source project's Id. A null SourceInfos list
            // gives null from Any, which the comparison with true turns into false. Entries whose
            // ID does not parse are skipped.
            return targetProject.SourceInfos?.Any(s =>
                ProjectSourceKeys.MppType.Equals(s.Type, StringComparison.OrdinalIgnoreCase) &&
                s.Data.TryGetValue(ProjectSourceKeys.ProjectId, out var sourceId) && Guid.TryParse(sourceId, out var id) &&
                id == sourceProject.Id) == true;
        }

        protected override Task<List<SourceTask>> GetSourceTasksToProcess(CancellationToken cancellation)
        {
            // All tasks are passed on as returned; unlike ImportService, the first task is kept
            // and parent links are left unchanged.
            return _sourceProjectService.GetCurrentProjectTasks(cancellation);
        }

        protected override async Task<List<TargetTaskBulkResult>> CreateTasks(TargetProject targetProject,
            List<TaskCreationInformation> creationInfos, CancellationToken cancellation)
        {
            return await _targetProjectService.CreateExternalTasks(targetProject.Id, creationInfos, cancellation);
        }

        protected override async Task CalculateTasks(TargetProject targetProject, SourceProject sourceProject,
            CancellationToken cancellation)
        {
            // Asks the target side to recompute the external tasks from the source project after
            // they are written.
            _progressService.SetProgress("Calculate tasks", PublishStepProgress.Calculate);
            _logger.LogInformation("Calculate tasks");
            await _targetProjectService.CalculateExternal(targetProject.Id, sourceProject, cancellation);
        }

        protected override Task SetTaskPredecessors(Guid targetProjectId, Guid targetTaskId,
            List<PredecessorCreationInfo> predecessors, CancellationToken cancellation)
        {
            // A batch of one entry, since this override handles a single task per call.
            var updateInfos = new List<TaskPredecessorsUpdateInformation>
            {
                new TaskPredecessorsUpdateInformation
                {
                    TaskId = targetTaskId,
                    Predecessors = predecessors
                }
            };

            return _targetProjectService.SetExternalTaskPredecessors(targetProjectId, updateInfos, cancellation);
        }

        protected override Task<List<TargetTaskBulkResult>> SetTasksBaseline(TargetProject targetProject,
            List<TaskUpdateBaselineInformation> updateInfos, CancellationToken cancellation)
        {
            // SetBaselineFields is false for this class; calling this method throws
            // NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
