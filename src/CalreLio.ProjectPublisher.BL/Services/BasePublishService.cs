/*
 * Publishes a source project into a target project through injected services: resources, tasks
 * with their mapped field values, baseline values and predecessor links. Publish runs the steps in
 * a fixed order. It first creates the target project, or has a subclass clear the existing one's
 * tasks. It then processes resources, creates tasks in batches and, per batch, optionally sets
 * baseline fields. Predecessors are set only after every batch exists, and a final calculation
 * hook runs last. A dictionary from source task id to target task id is built during creation and
 * read by the baseline and predecessor steps. Subclasses decide behaviour through the abstract
 * flags and supply the actual API calls.
 */
using CsvHelper.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using CalreLio.ProjectPublisher.API.Client.Exceptions;
using CalreLio.ProjectPublisher.API.Client.Models;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;
using CalreLio.ProjectPublisher.API.Client.Services;
using CalreLio.ProjectPublisher.BL.FieldMappingConverters;
using CalreLio.ProjectPublisher.BL.Models;
using CalreLio.ProjectPublisher.BL.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public abstract class BasePublishService : IPublishService
    {
        /// <summary>
        /// Source field id whose presence in FieldMappings turns on the predecessor step;
        /// GetTaskCreationInfo skips this mapping so it never becomes a task attribute.
        /// </summary>
        private const int PredecessorFieldId = 188743727;

        protected readonly ILogger _logger;
        protected readonly IProgressService _progressService;
        protected readonly IUserService _userService;
        protected readonly ISourceProjectService _sourceProjectService;
        protected readonly ITargetProjectService _targetProjectService;
        protected readonly ITargetResourceService _targetResourceService;
        protected readonly ITargetFieldService _targetFieldService;
        protected readonly ITargetSettingsService _targetSettingsService;
        /// <summary>
        /// When true, a target resource is linked to its source resource unless a matching link of
        /// the checked source-info type already exists.
        /// </summary>
        protected abstract bool LinkResources { get; }
        /// <summary>
        /// When true, SetNewIds gives every creatable task a fresh Guid before any API call and
        /// pre-fills the id dictionary; when false, CreateTaskBatch fills the dictionary from the
        /// ids the API returns.
        /// </summary>
        protected abstract bool GenerateNewTaskIds { get; }
        /// <summary>
        /// When true, tasks deeper than API.Client.Consts.MaximumTaskLevel are re-parented to a
        /// task one level above that maximum and turned into plain tasks.
        /// </summary>
        protected abstract bool LimitTaskHierarchy { get; }
        /// <summary>
        /// When false, duration values flagged Elapsed are left out of task creation attributes.
        /// </summary>
        protected abstract bool SetElapsedDuration { get; }
        /// <summary>
        /// When true, and some mapping targets a baseline field, each created batch is followed by
        /// a baseline update.
        /// </summary>
        protected abstract bool SetBaselineFields { get; }

        protected BasePublishService(
            ILogger logger,
            IProgressService progressService,
            IUserService userService,
            ISourceProjectService sourceProjectService,
            ITargetProjectService targetProjectService,
            ITargetResourceService targetResourceService,
            ITargetFieldService targetFieldService,
            ITargetSettingsService targetSettingsService)
        {
            _logger = logger;
            _progressService = progressService;
            _userService = userService;
            _sourceProjectService = sourceProjectService;
            _targetProjectService = targetProjectService;
            _targetResourceService = targetResourceService;
            _targetFieldService = targetFieldService;
            _targetSettingsService = targetSettingsService;
        }

        /// <summary>
        /// Returns the same targetProject instance it was given, with Id filled in when the project
        /// had to be created. Progress markers from PublishStepProgress are reported in step order.
        /// An ApiException from the user, project, field or settings calls is not caught here.
        /// </summary>
        public async Task<TargetProject> Publish(
            SourceProject sourceProject,
            TargetProject targetProject,
            PublishSettings settings,
            CancellationToken cancellation)
        {
            _logger.LogInformation("Start project {projectName} publish", sourceProject.Name);

            _logger.LogInformation("Publish settings:\nSet project dates: {setProjectDates}", settings.SetProjectDates);

            _progressService.SetProgress("Init", PublishStepProgress.Init);

            // Fetched before the branch because a newly created project gets the current user as
            // its manager.
            var currentUser = await _userService.Me(cancellation);

            // An empty Id means the target project does not exist yet. Otherwise the subclass
            // removes its existing tasks before new ones are created.
            if (targetProject.Id == Guid.Empty)
            {
                _progressService.SetProgress("Create project", PublishStepProgress.CreateProject);
                targetProject.Id = await CreateProject(targetProject, currentUser, cancellation);
            }
            else
            {
                await DeleteTasks(sourceProject, targetProject, cancellation);
            }

            // Runs on both paths, after the Id is known, so the subclass can address the project
            // in either case.
            await UpdateProject(sourceProject, targetProject, settings, cancellation);

            _progressService.SetProgress("Create resources", PublishStepProgress.CreateResources);

            // The mappings are replaced by only those that were fully processed. Mappings that
            // could not be created, found or linked are dropped. Created ones now carry the real
            // target id written back by CreateResource.
            sourceProject.ResourceMappings = await CreateResources(sourceProject, cancellation);

            _progressService.SetProgress("Create project tasks", PublishStepProgress.CreateTasks);

            var sourceTasks = await GetSourceTasksToProcess(cancellation);

            _logger.LogInformation("Create {taskCount} tasks", sourceTasks.Count);

            var createTasksResult = await CreateTasks(
                sourceProject,
                sourceTasks,
                targetProject,
                cancellation);

            // The predecessor step reads the dictionary produced by all batches, so it must come
            // after CreateTasks has finished.
            if (sourceProject.FieldMappings.Any(s => s.SourceId == PredecessorFieldId))
            {
                _logger.LogInformation("Set task predecessors");

                await SetTaskPredecessors(sourceTasks, targetProject, createTasksResult.sourceTargetTaskRelationship, cancellation);
            }

            await CalculateTasks(targetProject, sourceProject, cancellation);

            _progressService.SetProgress("Completed", PublishStepProgress.Finish);

            _logger.LogInformation("Completed");

            // Reported after "Completed" through the overload without a progress value, so the
            // warning is the last message the user sees.
            if (createTasksResult.taskLevelExceeded)
            {
                _progressService.SetProgress("WARN: PPM Express supports a maximum of 10 hierarchical levels. Levels beyond the 10th level were automatically set to the last, which is the tenth level");
            }

            return targetProject;
        }

        private async Task<Guid> CreateProject(
            TargetProject targetProject,
            User currentUser,
            CancellationToken cancellation)
        {
            _logger.LogInformation("Create project {projectName}", targetProject.Name);

            var projectCreationInfo = new ProjectCreationInformation
            {
                Name = targetProject.Name,
                Manager = currentUser.Id
            };

            return await _targetProjectService.Create(projectCreationInfo, cancellation);
        }

        /// <summary>
        /// Returns an empty list when there are no mappings or none has a usable TargetId.
        /// Otherwise it processes each mapping in turn. A failure on one mapping is reported and
        /// skipped rather than aborting the publish.
        /// </summary>
        private async Task<List<ResourceMapping>> CreateResources(
            SourceProject sourceProject,
            CancellationToken cancellation)
        {
            // Collects only mappings that made it through every step; the result replaces
            // sourceProject.ResourceMappings.
            var resourceMappings = new List<ResourceMapping>();

            if (sourceProject.ResourceMappings == null || sourceProject.ResourceMappings.Count == 0)
            {
                return resourceMappings;
            }

            // Resources to be created and/or processed
            var resourcesToProcess = sourceProject.ResourceMappings.Where(s => s.TargetId != null && s.TargetId != Guid.Empty).ToList();

            // Fetching all target resources is skipped entirely when nothing needs processing.
            if (resourcesToProcess.Count == 0)
            {
                return resourceMappings;
            }

            // Loaded once and searched per mapping instead of requesting each resource separately.
            var targetResources = await _targetResourceService.GetAll(cancellation);

            for (var i = 0; i < resourcesToProcess.Count; i++)
            {
                cancellation.ThrowIfCancellationRequested();

                var mapping = resourcesToProcess[i];

                // 19 / Count is integer division; with 4 resources each step adds 4, so item i=2
                // reports CreateResources + 8.
                var progress = PublishStepProgress.CreateResources + (19 / resourcesToProcess.Count * i);

                TargetResource targetResource = null;

                // A TargetId equal to the Consts.ResourceToCreateId sentinel means a new target
                // resource is to be created from the source name and email.
                if (Consts.ResourceToCreateId.Equals(mapping.TargetId))
                {
                    try
                    {
                        targetResource = await CreateResource(mapping, cancellation);
                    }
                    catch (ApiException ex)
                    {
                        // Only ApiException is caught; the mapping is left out of the result and
                        // processing moves on to the next mapping.
                        _logger.LogError(ex, "Unable to create resource {resourceName}", mapping.SourceName);

                        _progressService.SetProgress($"Unable to process resource \"{mapping.SourceName}\" - {i + 1} of {resourcesToProcess.Count}: unable to create ({ex.FriendlyMessage ?? ex.Message}", progress);

                        continue;
                    }
                }
                else
                {
                    // A mapping pointing at a resource no longer in the target list is reported
                    // and dropped.
                    targetResource = targetResources.FirstOrDefault(s => s.Id == mapping.TargetId);

                    if (targetResource == null)
                    {
                        _progressService.SetProgress($"Unable to process resource \"{mapping.SourceName}\" - {i + 1} of {resourcesToProcess.Count}: target resource could not be found", progress);

                        continue;
                    }
                }

                if (LinkResources)
                {
                    // Linking is skipped when an existing source info of this type already points
                    // at the mapping's source resource. The match is by ResourceId, or by email
                    // and display name together, both compared case-insensitively. A null email on
                    // either side is treated as empty.
                    if (targetResource.SourceInfos == null
                        || targetResource.SourceInfos.Count == 0
                        || !targetResource.SourceInfos.Any(s => "mppfile".Equals(s.Type) && s.Link != null && (s.Link.ResourceId == mapping.SourceId || (string.Equals(s.Link.Email ?? string.Empty, mapping.SourceEmail ?? string.Empty, StringComparison.OrdinalIgnoreCase) && string.Equals(s.Link.DisplayName, mapping.SourceName, StringComparison.OrdinalIgnoreCase)))))
                    {
                        _logger.LogInformation("Link resource {targetResourceName} ({targetResourceId}) to MPP resource {sourceResourceName} ({sourceResourceEmail})",
                            targetResource.Name,
                            targetResource.Email,
                            mapping.SourceName,
                            mapping.SourceEmail);

                        try
                        {
                            await _targetResourceService.Link(targetResource, mapping, cancellation);
                        }
                        catch (ApiException ex)
                        {
                            // A failed link drops the mapping from the result even though the
                            // target resource itself exists.
                            _logger.LogError(ex, "Unable to link resource: " + (ex.FriendlyMessage ?? ex.Message));

                            _progressService.SetProgress($"Unable to process resource \"{mapping.SourceName}\" - {i + 1} of {resourcesToProcess.Count}: target resource could not be linked", progress);

                            continue;
                        }
                    }
                }

                _progressService.SetProgress($"Resource \"{mapping.SourceName}\" has been processed successfully - {i + 1} of {resourcesToProcess.Count}", progress);

                resourceMappings.Add(mapping);
            }

            return resourceMappings;
        }

        /// <summary>
        /// Creates the resource through the target service and writes the new id, name and email
        /// back into the mapping. The mapping therefore refers to the created resource when it is
        /// kept in ResourceMappings.
        /// </summary>
        private async Task<TargetResource> CreateResource(
            ResourceMapping mapping,
            CancellationToken cancellation)
        {
            var resourceCreationInfo = new ResourceCreationInformation
            {
                Name = mapping.SourceName,
                Email = mapping.SourceEmail
            };

            _logger.LogInformation("Create resource {resourceName}", resourceCreationInfo.Name);

            var resource = await _targetResourceService.Create(resourceCreationInfo, cancellation);

            mapping.TargetId = resource.Id;
            mapping.TargetName = resource.Name;
            mapping.TargetEmail = resource.Email;

            return resource;
        }

        /// <summary>
        /// Returns the source-to-target id dictionary and whether any task was re-parented because
        /// of the level limit. Every source task ends up in the working list, including skipped
        /// ones, so counts and progress positions follow the source order.
        /// </summary>
        private async Task<(Dictionary<Guid, Guid> sourceTargetTaskRelationship, bool taskLevelExceeded)> CreateTasks(
            SourceProject sourceProject,
            List<SourceTask> sourceTasks,
            TargetProject targetProject,
            CancellationToken cancellation)
        {
            if (sourceTasks.Count == 0)
            {
                // With no source tasks, no field, settings or API calls are made.
                return (new Dictionary<Guid, Guid>(), false);
            }

            var targetFields = await _targetFieldService.GetAll(cancellation);

            bool taskLevelExceeded = false;
            // Each entry holds the source task, its creation info (null when skipped), its mutable
            // publish result, and its hierarchy level (-1 when skipped).
            var tasks = new List<(SourceTask, TaskCreationInformation, TaskPublishResult, int)>();

            var targetSettings = await _targetSettingsService.Get(cancellation);

            // One factory, built with the target's timezone, is shared by task creation and
            // baseline conversion.
            var converterFactory = new FieldMappingConverterFactory(sourceProject, targetSettings.Timezone);

            foreach (var sourceTask in sourceTasks)
            {
                var taskPublishResult = new TaskPublishResult { Name = sourceTask.Name };

                // Inactive tasks stay in the list with a Skipped result so they still appear in
                // progress output.
                if (!sourceTask.IsActive)
                {
                    (taskPublishResult.Description, taskPublishResult.Status) = ("inactive status", TaskPublishStatus.Skipped);

                    tasks.Add((sourceTask, null, taskPublishResult, -1));

                    continue;
                }

                if (string.IsNullOrEmpty(sourceTask.Name))
                {
                    (taskPublishResult.Description, taskPublishResult.Status) = ("empty Name", TaskPublishStatus.Skipped);

                    tasks.Add((sourceTask, null, taskPublishResult, -1));

                    continue;
                }

                // The level is the parent's recorded level plus one, looked up among tasks already
                // added; this relies on parents coming before their children. A parent that is not
                // found yields FirstOrDefault's 0, so the level is 1. A skipped parent has -1, so
                // its child gets 0. Example: root 1, child 2, grandchild 3.
                var hierarchyLevel = sourceTask.ParentId != null ? tasks.Where(s => s.Item1.Id == sourceTask.ParentId.Value).Select(s => s.Item4).FirstOrDefault() + 1 : 1;

                var taskCreationInfo = GetTaskCreationInfo(sourceProject, sourceTask, targetFields, converterFactory);

                tasks.Add((sourceTask, taskCreationInfo, taskPublishResult, hierarchyLevel));

                if (LimitTaskHierarchy && hierarchyLevel > API.Client.Consts.MaximumTaskLevel)
                {
                    // The new parent is the most recently added task at level MaximumTaskLevel -
                    // 1, so the task lands exactly at the maximum level. Item4 keeps the original
                    // depth, which LogTaskCreationProgress uses to report the change. Deeper
                    // descendants are each re-parented the same way.
                    var parentTask = tasks.Last(s => s.Item4 == API.Client.Consts.MaximumTaskLevel - 1);

                    taskCreationInfo.ParentId = parentTask.Item1.Id;

                    // Forced to a plain task because the re-parented task sits at the deepest
                    // allowed level.
                    taskCreationInfo.Type = "Task";

                    taskLevelExceeded = true;
                }
            }

            Dictionary<Guid, Guid> sourceTargetTaskRelationship;

            if (GenerateNewTaskIds)
            {
                // Runs after all re-parenting so the reassigned ParentIds are also translated to
                // the new ids. Skipped tasks, which have no creation info, get no entry.
                sourceTargetTaskRelationship = SetNewIds(tasks.Where(s => s.Item2 != null).Select(s => s.Item2).ToList());
            }
            else
            {
                sourceTargetTaskRelationship = new Dictionary<Guid, Guid>();
            }

            // Each batch closes once it holds 50 creatable tasks or at the end of the list.
            // Skipped tasks ride along without counting, so a batch can have more than 50 entries.
            // Example: 120 creatable tasks give (0,49), (50,99), (100,119).
            var tasksBatchesIndexes = new List<(int, int)>();
            var batchFrom = 0;
            var createdCount = 0;
            for (int i = 0; i < tasks.Count; i++)
            {
                // Mirrors the two skip rules above, so only tasks that carry creation info are
                // counted.
                if (tasks[i].Item1.IsActive && !string.IsNullOrEmpty(tasks[i].Item1.Name))
                {
                    createdCount++;
                }

                if (createdCount == 50 || i == tasks.Count - 1)
                {
                    tasksBatchesIndexes.Add((batchFrom, i));

                    batchFrom = i + 1;
                    createdCount = 0;
                }
            }

            foreach (var fromTo in tasksBatchesIndexes)
            {
                cancellation.ThrowIfCancellationRequested();

                _logger.LogInformation("Create tasks {from} - {to} of {total}", fromTo.Item1 + 1, fromTo.Item2 + 1, tasks.Count);

                // Inclusive range: from Item1 through Item2.
                var taskBatch = tasks.Skip(fromTo.Item1).Take(fromTo.Item2 - fromTo.Item1 + 1).ToList();

                await CreateTaskBatch(
                    targetProject,
                    taskBatch,
                    sourceTargetTaskRelationship,
                    cancellation);

                // Runs straight after each batch is created, because baseline values can only be
                // set on tasks that now exist in the target.
                if (SetBaselineFields && sourceProject.FieldMappings.Any(mapping => TaskFields.TargetBaselineFields.Any(field => field.Key == mapping.TargetKey)))
                {
                    await UpdateTaskBatch(
                        sourceProject,
                        targetProject,
                        taskBatch,
                        sourceTargetTaskRelationship,
                        targetFields,
                        converterFactory,
                        cancellation);
                }

                // Floating-point division here. With 100 tasks and a batch ending at index 49, it
                // adds 19.5, which is later truncated to an int for reporting.
                var progress = PublishStepProgress.CreateTasks + (39.0 / sourceTasks.Count * (fromTo.Item2 + 1));

                for (var i = 0; i < taskBatch.Count; i++)
                {
                    var taskInfo = taskBatch[i];

                    LogTaskCreationProgress(taskInfo, fromTo.Item1, i, sourceTasks.Count, (int)progress);
                }
            }

            // This method never assigns Success itself. Tasks counted here are those never marked
            // Skipped or Failed, which keep the status TaskPublishResult starts with.
            var successCount = tasks.Count(s => s.Item3.Status == TaskPublishStatus.Success);
            var errorCount = tasks.Count(s => s.Item3.Status == TaskPublishStatus.Failed);

            _progressService.SetProgress($"{successCount} of {sourceTasks.Count} tasks successfully created." + (errorCount > 0 ? $" {errorCount} errors." : string.Empty), PublishStepProgress.CreateTasksFinish);

            _logger.LogInformation($"{successCount} of {sourceTasks.Count} tasks successfully created." + (errorCount > 0 ? $" {errorCount} tasks processed with errors." : string.Empty));

            return (sourceTargetTaskRelationship, taskLevelExceeded);
        }

        /// <summary>
        /// Sends the batch's creation infos in one call through the subclass and records per-task
        /// outcomes in the shared result objects and id dictionary. It returns early when the batch
        /// holds only skipped tasks.
        /// </summary>
        private async Task CreateTaskBatch(
            TargetProject targetProject,
            List<(SourceTask, TaskCreationInformation, TaskPublishResult, int)> taskBatch,
            Dictionary<Guid, Guid> sourceTargetTaskRelationship,
            CancellationToken cancellation)
        {
            List<TargetTaskBulkResult> tasksCreationResult = null;
            var errorMessage = string.Empty;

            var creationInfos = taskBatch.Where(s => s.Item2 != null).Select(s => s.Item2).ToList();

            if (creationInfos.Count == 0)
            {
                return;
            }

            try
            {
                tasksCreationResult = await CreateTasks(targetProject, creationInfos, cancellation);
            }
            catch (ApiException ex)
            {
                _logger.LogError(ex, "Unable to create task batch: {error}", ex.FriendlyMessage ?? ex.Message);

                // A failure of the whole call marks every non-skipped task in the batch Failed
                // with the same message.
                errorMessage = ex.FriendlyMessage ?? ex.Message;
            }

            for (int i = 0; i < taskBatch.Count; i++)
            {
                var taskInfo = taskBatch[i];

                if (taskInfo.Item3.Status == TaskPublishStatus.Skipped)
                {
                    continue;
                }

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    (taskInfo.Item3.Description, taskInfo.Item3.Status) = (errorMessage, TaskPublishStatus.Failed);

                    continue;
                }

                // Results are matched by target Id or ExternalId equal to the creation info Id. If
                // neither matches, it falls back to the result at the same position in
                // creationInfos, which assumes the API returns results in request order.
                var creationResult = tasksCreationResult.FirstOrDefault(s => s.Task.Id == taskInfo.Item2.Id || s.Task.ExternalId == taskInfo.Item2.Id) ?? tasksCreationResult[creationInfos.IndexOf(taskInfo.Item2)];

                if (string.IsNullOrEmpty(creationResult.Error))
                {
                    if (!GenerateNewTaskIds)
                    {
                        // Without generated ids the creation info Id is still the source id, so
                        // this records the id the API assigned.
                        sourceTargetTaskRelationship[taskInfo.Item2.Id] = creationResult.Task.Id;
                    }
                }
                else
                {
                    (taskInfo.Item3.Description, taskInfo.Item3.Status) = (creationResult.Error, TaskPublishStatus.Failed);

                    // Remove elements if they aren't created
                    if (GenerateNewTaskIds)
                    {
                        // With generated ids the dictionary was pre-filled, so the entry whose
                        // value is this task's new id is removed. Later baseline and predecessor
                        // steps then skip the uncreated task.
                        var sourceReplace = sourceTargetTaskRelationship.First(s => s.Value == taskInfo.Item2.Id);

                        sourceTargetTaskRelationship.Remove(sourceReplace.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Sets baseline values for tasks in the batch that were created successfully and have a
        /// target id. It marks a task Failed when the whole call fails or when its own result
        /// reports an error.
        /// </summary>
        private async Task UpdateTaskBatch(
            SourceProject sourceProject,
            TargetProject targetProject,
            List<(SourceTask, TaskCreationInformation, TaskPublishResult, int)> taskBatch,
            Dictionary<Guid, Guid> sourceTargetTaskRelationship,
            List<TargetField> targetFields,
            FieldMappingConverterFactory converterFactory,
            CancellationToken cancellation)
        {
            List<TargetTaskBulkResult> tasksUpdateResult = null;

            var updateInfos = new List<TaskUpdateBaselineInformation>();

            // Prepare baseline fields' updates
            foreach (var (sourceTask, _, taskPublishResult, _) in taskBatch)
            {
                if (taskPublishResult.Status != TaskPublishStatus.Success)
                {
                    continue;
                }

                // Tasks without a dictionary entry were not created, or had their entry removed in
                // CreateTaskBatch.
                if (!sourceTargetTaskRelationship.TryGetValue(sourceTask.Id, out Guid targetTaskId))
                {
                    continue;
                }

                var taskUpdateInfo = GetTaskUpdateInfo(sourceProject, sourceTask, targetTaskId, targetFields, converterFactory);

                // Tasks with no convertible baseline values are left out of the request.
                if (taskUpdateInfo.BaselineFields.Count != 0)
                {
                    updateInfos.Add(taskUpdateInfo);
                }
            }

            var errorMessage = string.Empty;

            try
            {
                // Called even when updateInfos is empty; what happens then is up to the subclass.
                tasksUpdateResult = await SetTasksBaseline(targetProject, updateInfos, cancellation);
            }
            catch (ApiException ex)
            {
                _logger.LogError(ex, "Unable to update task batch: {error}", ex.FriendlyMessage ?? ex.Message);

                errorMessage = ex.FriendlyMessage ?? ex.Message;
            }

            for (int i = 0; i < taskBatch.Count; i++)
            {
                var (sourceTask, _, taskPublishResult, _) = taskBatch[i];

                if (taskPublishResult.Status != TaskPublishStatus.Success)
                {
                    continue;
                }

                // A failed call marks every still-successful task in the batch Failed, including
                // those that had no baseline values to send.
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    (taskPublishResult.Description, taskPublishResult.Status) = (errorMessage, TaskPublishStatus.Failed);

                    continue;
                }

                if (!sourceTargetTaskRelationship.TryGetValue(sourceTask.Id, out Guid targetTaskId))
                {
                    continue;
                }

                var creationResult = tasksUpdateResult.FirstOrDefault(s => s.Task.Id == targetTaskId);

                // A task with no matching result entry keeps its current status.
                if (creationResult != null && !string.IsNullOrEmpty(creationResult.Error))
                {
                    taskPublishResult.Description = $"failed to set baseline: {creationResult.Error}";
                    // Tasks failed here keep their dictionary entry, so predecessors are still set
                    // for them later.
                    taskPublishResult.Status = TaskPublishStatus.Failed;
                }
            }
        }

        /// <summary>
        /// Builds the creation request from the source id, parent, name and type, then adds
        /// converted attributes for every ordinary mapped field.
        /// </summary>
        private TaskCreationInformation GetTaskCreationInfo(
            SourceProject sourceProject,
            SourceTask sourceTask,
            List<TargetField> targetFields,
            FieldMappingConverterFactory converterFactory)
        {
            var taskCreationInfo = new TaskCreationInformation
            {
                Id = sourceTask.Id,
                ParentId = sourceTask.ParentId,
                Name = sourceTask.Name,
                Type = sourceTask.IsSummary ? "Summary Task" : "Task",
                TaskType = sourceTask.TaskType,
                EffortDriven = sourceTask.EffortDriven
            };

            foreach (var fieldMapping in sourceProject.FieldMappings)
            {
                // Predecessors and baseline fields are handled by their own later steps, not as
                // creation attributes.
                if (fieldMapping.SourceId == PredecessorFieldId)
                {
                    continue;
                }

                if (TaskFields.TargetBaselineFields.Any(s => s.Key == fieldMapping.TargetKey))
                {
                    continue;
                }

                var sourceValue = sourceTask.FieldValues.FirstOrDefault(s => s.Id == fieldMapping.SourceId);

                // Missing values, nulls and empty strings are left out rather than sent as blanks.
                if (sourceValue == null || sourceValue.Value == null)
                {
                    continue;
                }

                if (sourceValue.Value is string && string.IsNullOrEmpty((string)sourceValue.Value))
                {
                    continue;
                }

                // Only elapsed durations are filtered; other durations pass through.
                if (sourceValue.Value is DurationValue sourceDuration && sourceDuration.Elapsed && !SetElapsedDuration)
                {
                    continue;
                }

                var targetField = targetFields.FirstOrDefault(s => s.Key == fieldMapping.TargetKey);

                if (targetField == null)
                {
                    _logger.LogWarning("Target field \"{fieldLabel}\" ({fieldKey}) could not be found", fieldMapping.TargetKey, fieldMapping.TargetLabel);

                    continue;
                }

                // The converter is chosen per target field, so the same source value can convert
                // differently depending on the target field.
                var converter = converterFactory.GetConverter(targetField);

                object convertedValue = null;

                if (!converter.TryConvert(targetField, sourceValue, out var val))
                {
                    _logger.LogWarning("Could not set value {sourceValue} to target field {targetField} of task {taskName} ({taskId})", sourceValue.Value, targetField.Label, sourceTask.Name, sourceTask.UniqueId);
                }
                else
                {
                    convertedValue = val;
                }

                if (convertedValue != null)
                {
                    // Only successfully converted non-null values are stored. Two mappings to the
                    // same target key leave the later one's value.
                    taskCreationInfo.Attributes[targetField.Key] = convertedValue;
                }
            }

            return taskCreationInfo;
        }

        /// <summary>
        /// Counterpart of GetTaskCreationInfo that keeps only mappings to baseline fields. It
        /// addresses the already created target task by its target id. Unlike creation, elapsed
        /// durations are not filtered here.
        /// </summary>
        private TaskUpdateBaselineInformation GetTaskUpdateInfo(
            SourceProject sourceProject,
            SourceTask sourceTask,
            Guid targetTaskId,
            List<TargetField> targetFields,
            FieldMappingConverterFactory converterFactory)
        {
            var taskUpdateInfo = new TaskUpdateBaselineInformation
            {
                TaskId = targetTaskId
            };

            foreach (var fieldMapping in sourceProject.FieldMappings)
            {
                if (!TaskFields.TargetBaselineFields.Any(s => s.Key == fieldMapping.TargetKey))
                {
                    continue;
                }

                var sourceValue = sourceTask.FieldValues.FirstOrDefault(s => s.Id == fieldMapping.SourceId);

                if (sourceValue == null || sourceValue.Value == null)
                {
                    continue;
                }

                if (sourceValue.Value is string && string.IsNullOrEmpty((string)sourceValue.Value))
                {
                    continue;
                }

                var targetField = targetFields.FirstOrDefault(s => s.Key == fieldMapping.TargetKey);

                if (targetField == null)
                {
                    _logger.LogWarning("Target field \"{fieldLabel}\" ({fieldKey}) could not be found", fieldMapping.TargetKey, fieldMapping.TargetLabel);

                    continue;
                }

                var converter = converterFactory.GetConverter(targetField);

                object convertedValue = null;

                if (!converter.TryConvert(targetField, sourceValue, out var val))
                {
                    _logger.LogWarning("Could not set value {sourceValue} to target field {targetField} of task {taskName} ({taskId})", sourceValue.Value, targetField.Label, sourceTask.Name, sourceTask.UniqueId);
                }
                else
                {
                    convertedValue = val;
                }

                if (convertedValue != null)
                {
                    // Every case-sensitive occurrence of "baseline" is removed from the key, so a
                    // key such as baselineCost is sent as Cost.
                    var key = targetField.Key.Replace("baseline", string.Empty);
                    taskUpdateInfo.BaselineFields[key] = convertedValue;
                }
            }

            return taskUpdateInfo;
        }

        /// <summary>
        /// Picks one message per task, checked in order: failed, skipped, re-parented, plain
        /// creation. batchFrom + index + 1 gives the task's 1-based position in the whole list.
        /// </summary>
        private void LogTaskCreationProgress(
            (SourceTask, TaskCreationInformation, TaskPublishResult, int) taskInfo,
            int batchFrom,
            int index,
            int taskCount,
            int progress)
        {
            if (taskInfo.Item3.Status == TaskPublishStatus.Failed)
            {
                _progressService.SetProgress($"Unable to create task \"{taskInfo.Item1.Name}\" - {batchFrom + index + 1} of {taskCount}: {taskInfo.Item3.Description}", progress);

                return;
            }

            if (taskInfo.Item3.Status == TaskPublishStatus.Skipped)
            {
                _progressService.SetProgress($"Task \"{taskInfo.Item1.Name}\" (#{taskInfo.Item1.UniqueId}) skipped due to {taskInfo.Item3.Description} - {batchFrom + index + 1} of {taskCount}", progress);

                return;
            }

            if (LimitTaskHierarchy && taskInfo.Item4 > API.Client.Consts.MaximumTaskLevel)
            {
                _progressService.SetProgress($"Create task \"{taskInfo.Item1.Name}\" with modified hierarchy level - {batchFrom + index + 1} of {taskCount}", progress);

                return;
            }

            _progressService.SetProgress($"Create task \"{taskInfo.Item1.Name}\" - {batchFrom + index + 1} of {taskCount}", progress);
        }

        /// <summary>
        /// Assigns each creation info a fresh Guid and records source id to new id, then rewrites
        /// ParentId through the same dictionary. Parents must come earlier in the list. Example: A
        /// becomes a1, then B with ParentId A gets ParentId a1.
        /// </summary>
        private Dictionary<Guid, Guid> SetNewIds(List<TaskCreationInformation> creationInfos)
        {
            Dictionary<Guid, Guid> sourceTargetTaskRelationship = new Dictionary<Guid, Guid>();

            foreach (var creationInfo in creationInfos)
            {
                var newId = Guid.NewGuid();

                sourceTargetTaskRelationship[creationInfo.Id] = newId;

                creationInfo.Id = newId;

                if (creationInfo.ParentId != null)
                {
                    // A parent with no entry yet, such as a skipped task, leaves the child with a
                    // null ParentId, so it is created at the top level.
                    creationInfo.ParentId = sourceTargetTaskRelationship.TryGetValue(creationInfo.ParentId.Value, out var parentId) ? parentId : (Guid?)null;
                }
            }

            return sourceTargetTaskRelationship;
        }

        /// <summary>
        /// Sets predecessors one task at a time, using target ids from the dictionary for both the
        /// task and its predecessors. Tasks or predecessors that were not created are silently
        /// skipped.
        /// </summary>
        private async Task SetTaskPredecessors(
            List<SourceTask> sourceTasks,
            TargetProject targetProject,
            Dictionary<Guid, Guid> sourceTargetTaskRelationship,
            CancellationToken cancellation)
        {
            var tasksWithPredecessors = sourceTasks.Where(s => s.PredecessorTasks.Count > 0).ToList();

            if (tasksWithPredecessors.Count == 0)
            {
                return;
            }

            for (int i = 0; i < tasksWithPredecessors.Count; i++)
            {
                var task = tasksWithPredecessors[i];

                // Tasks missing from the dictionary were skipped or failed to be created; they
                // report no progress.
                if (!sourceTargetTaskRelationship.TryGetValue(task.Id, out Guid newTaskId))
                {
                    continue;
                }

                _logger.LogInformation("Set predecessors for task {taskName} ({taskId}) - {index} of {total}", task.Name, task.Id, (i + 1), tasksWithPredecessors.Count);

                var successful = true;

                var preds = new List<PredecessorCreationInfo>();

                foreach (var pred in task.PredecessorTasks)
                {
                    // Predecessors that were not created are dropped; the remaining links are
                    // still sent.
                    if (!sourceTargetTaskRelationship.TryGetValue(pred.Id, out Guid predTaskNewId))
                    {
                        continue;
                    }

                    preds.Add(new PredecessorCreationInfo
                    {
                        Id = predTaskNewId,
                        Name = pred.Name,
                        Lag = pred.Lag,
                        Type = GetPpmxPredecessorType(pred.Type)
                    });
                }

                if (preds.Count == 0)
                {
                    continue;
                }

                try
                {
                    await SetTaskPredecessors(targetProject.Id, newTaskId, preds, cancellation);
                }
                catch (ApiException ex)
                {
                    // An ApiException affects only this task; the loop goes on with the next one.
                    successful = false;

                    _logger.LogError(ex, "Unable to set predecessors for task {taskName} ({taskId}): {error}", task.Name, task.Id, ex.Message);
                }

                // Integer division: with 4 tasks each step adds 2.
                var progress = PublishStepProgress.SetTaskPredecessors + (8 / tasksWithPredecessors.Count * i);

                _progressService.SetProgress($"{(successful ? "Set" : "Unable to set")} predecessors for task \"{task.Name}\" - {i + 1} of {tasksWithPredecessors.Count}", progress);
            }
        }

        /// <summary>
        /// Translates the source link type into the target's name for it; any unlisted value falls
        /// back to FinishToStart.
        /// </summary>
        private string GetPpmxPredecessorType(PredecessorType type)
        {
            return type switch
            {
                PredecessorType.FS => "FinishToStart",
                PredecessorType.SF => "StartToFinish",
                PredecessorType.FF => "FinishToFinish",
                PredecessorType.SS => "StartToStart",
                _ => "FinishToStart",
            };
        }

        /// <summary>
        /// Called only for an existing project, before any new tasks are created.
        /// </summary>
        protected abstract Task DeleteTasks(
            SourceProject sourceProject,
            TargetProject targetProject,
            CancellationToken cancellation);

        /// <summary>
        /// Called for both new and existing projects once the project Id is set.
        /// </summary>
        protected abstract Task UpdateProject(
            SourceProject sourceProject,
            TargetProject targetProject,
            PublishSettings settings,
            CancellationToken cancellation);

        /// <summary>
        /// Supplies the tasks to publish. Parents are expected before children for level
        /// calculation and new-id remapping.
        /// </summary>
        protected abstract Task<List<SourceTask>> GetSourceTasksToProcess(
            CancellationToken cancellation);

        /// <summary>
        /// Must return one result per creation info, matchable by Id, by ExternalId or by position,
        /// and an empty Error for each success.
        /// </summary>
        protected abstract Task<List<TargetTaskBulkResult>> CreateTasks(
            TargetProject targetProject,
            List<TaskCreationInformation> creationInfos,
            CancellationToken cancellation);

        /// <summary>
        /// Results are matched by target task Id; tasks without a result are treated as successful.
        /// </summary>
        protected abstract Task<List<TargetTaskBulkResult>> SetTasksBaseline(
            TargetProject targetProject,
            List<TaskUpdateBaselineInformation> updateInfos,
            CancellationToken cancellation);

        protected abstract Task SetTaskPredecessors(
            Guid targetProjectId,
            Guid targetTaskId,
            List<PredecessorCreationInfo> predecessors,
            CancellationToken cancellation);

        /// <summary>
        /// Final step after tasks and predecessors are in place; does nothing unless a subclass
        /// overrides it.
        /// </summary>
        protected virtual Task CalculateTasks(
            TargetProject targetProject,
            SourceProject sourceProject,
            CancellationToken cancellation)
        {
            return Task.CompletedTask;
        }
    }
}
