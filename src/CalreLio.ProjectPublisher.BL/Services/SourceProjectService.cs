/*
 * Reads the active Microsoft Project document through Office interop into SourceProject,
 * SourceTask and SourceResource models, and keeps per-project mapping settings as JSON files
 * through the file storage service. GetCurrentProject builds the project from its summary task,
 * then merges ConnectedTargetProjectId, resource mappings, field mappings and LastPublishMode from
 * a saved file whose name contains the project Id, and caches the result. GetCurrentProjectTasks
 * takes its field mappings from that cached project and walks the task tree, recursing into
 * inserted subprojects. Each task becomes a SourceTask with resources, parsed predecessors and
 * field values read by PjField id, by reflection on the interop Task type, or by special handling
 * for dates, durations and assignments. Save writes the model back, so the next load can restore
 * the mappings.
 */
using Microsoft.Extensions.Logging;
using Microsoft.Office.Interop.MSProject;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;
using CalreLio.ProjectPublisher.BL.Helpers;
using CalreLio.ProjectPublisher.BL.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using Task = Microsoft.Office.Interop.MSProject.Task;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public class SourceProjectService : ISourceProjectService
    {
        /// <summary>
        /// Parses one predecessor entry such as "12FS+3 days": taskId 12, type FS, lagSign +,
        /// lagNumber 3, lagPeriod "days". Everything after the leading digits is optional, so "7"
        /// matches with only taskId set. The pattern is not anchored, so the first run of digits in
        /// the entry is taken as the task id.
        /// </summary>
        private static readonly Regex _regexPredecessor = new Regex(
            "(?<taskId>\\d+)((?<type>ff|ss|sf|fs)((?<lagSign>[+-])(?<lagNumber>\\d+))*\\s*(?<lagPeriod>[a-z]+)*)*",
            RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private readonly ILogger _logger;
        private readonly IProjectProApplicationService _currentProjectProApplicationService;
        private readonly IFileStorageService _fileStorageService;
        /// <summary>
        /// Built once by GetCurrentProject and then returned on every later call for the life of
        /// this service instance. It stays null while no project is active.
        /// </summary>
        private SourceProject _currentProject;
        /// <summary>
        /// The reflected interop Task type. It is static, so every instance shares it after the
        /// first lookup in GetTaskType.
        /// </summary>
        private static Type _taskType;
        /// <summary>
        /// Per-instance cache of PropertyInfo by property name, filled by GetTaskPropertyValue so
        /// that each name is reflected only once.
        /// </summary>
        private readonly Dictionary<string, PropertyInfo> _taskProperties = new Dictionary<string, PropertyInfo>();

        public SourceProjectService(
            ILogger logger,
            IProjectProApplicationService currentProjectProApplicationService,
            IFileStorageService fileStorageService)
        {
            _logger = logger;
            _currentProjectProApplicationService = currentProjectProApplicationService;
            _fileStorageService = fileStorageService;
        }

        /// <summary>
        /// Later calls return the cached instance and do no interop or file access. Callers such as
        /// GetCurrentProjectTasks rely on it for FieldMappings.
        /// </summary>
        public async Task<SourceProject> GetCurrentProject(CancellationToken cancellation)
        {
            if (_currentProject != null)
            {
                return _currentProject;
            }

            var msProjectApp = _currentProjectProApplicationService.GetCurrentProjectProApplication();
            var currentProject = msProjectApp.ActiveProject;

            // A missing active project returns null without caching, so a later call can still
            // build the project once a document is open.
            if (currentProject == null)
            {
                return null;
            }

            var projectSummaryTask = currentProject.ProjectSummaryTask;

            // Start and Finish are set only when their display text is non-empty; an empty text
            // gives null rather than whatever date value the interop returns.
            _currentProject = new SourceProject
            {
                Id = new Guid(projectSummaryTask.Guid),
                Name = GetProjectName(currentProject.Name),
                StartDate = string.IsNullOrEmpty(projectSummaryTask.StartText) ? null : projectSummaryTask.Start,
                FinishDate = string.IsNullOrEmpty(projectSummaryTask.FinishText) ? null : projectSummaryTask.Finish,
                PercentComplete = projectSummaryTask.PercentComplete
            };

            // Saved settings are found by project Id, so resource and field mappings survive a
            // renamed project file. With no saved file, savedProject is null and the defaults
            // below apply.
            var savedProject = await LoadFromFile(_currentProject, cancellation);
            _currentProject.ConnectedTargetProjectId = savedProject?.ConnectedTargetProjectId;
            _currentProject.ResourceMappings = BuildResourceMapping(currentProject, savedProject);
            _currentProject.FieldMappings = BuildFieldMapping(savedProject);
            _currentProject.LastPublishMode = savedProject?.LastPublishMode;

            return _currentProject;
        }

        public List<SourceResource> GetCurrentProjectResources()
        {
            // Returns resources of the active project and its subprojects, sorted by name then
            // email, or an empty list when no project is active.
            var currentProject = _currentProjectProApplicationService.GetCurrentProjectProApplication().ActiveProject;

            if (currentProject == null)
            {
                return new List<SourceResource>();
            }

            return GetCurrentProjectResources(currentProject);
        }

        public async Task<List<SourceTask>> GetCurrentProjectTasks(CancellationToken cancellation)
        {
            _logger.LogDebug("Load current project tasks");
            var msProjectApp = _currentProjectProApplicationService.GetCurrentProjectProApplication();
            var currentProject = msProjectApp.ActiveProject;

            if (currentProject == null)
            {
                return new List<SourceTask>();
            }

            // Ensures the cached project exists, because its FieldMappings decide which field
            // values each task carries.
            var project = await GetCurrentProject(cancellation);

            // A null subprojectTaskId makes GetProjectTasks treat this as the top-level call,
            // which also emits the project summary task.
            return GetProjectTasks(currentProject, null, project.FieldMappings);
        }

        /// <summary>
        /// Each call builds a new list, so callers can change it without affecting other calls. All
        /// eleven entries are marked IsDefault.
        /// </summary>
        public List<FieldMapping> GetDefaultFieldMappings()
        {
            return new List<FieldMapping>
            {
                new FieldMapping
                {
                    // SourceId is matched against TaskFields.All in ReadFieldValues; when it is
                    // not found there, it is cast to PjField and read through Task.GetField.
                    SourceId = 188743715,
                    SourceName = "Start",
                    TargetKey = "StartDate",
                    TargetLabel = "Start Date",
                    IsDefault = true
                },
                new FieldMapping
                {
                    SourceId = 188743716,
                    SourceName = "Finish",
                    TargetKey = "DueDate",
                    TargetLabel = "Due Date",
                    IsDefault = true
                },
                new FieldMapping
                {
                    SourceId = 188743709,
                    SourceName = "Duration",
                    TargetKey = "Duration",
                    TargetLabel = "Duration",
                    IsDefault = true
                },
                new FieldMapping
                {
                    SourceId = 188743712,
                    SourceName = "% Complete",
                    TargetKey = "Progress",
                    TargetLabel = "Progress, %",
                    IsDefault = true
                },
                new FieldMapping
                {
                    SourceId = 188743680,
                    SourceName = "Work",
                    TargetKey = "Effort",
                    TargetLabel = "Effort",
                    IsDefault = true
                },
                new FieldMapping
                {
                    SourceId = 188743682,
                    SourceName = "Actual Work",
                    TargetKey = "CompletedWork",
                    TargetLabel = "Completed Work",
                    IsDefault = true
                },
                new FieldMapping
                {
                    SourceId = 188743684,
                    SourceName = "Remaining Work",
                    TargetKey = "RemainingWork",
                    TargetLabel = "Remaining Work",
                    IsDefault = true
                },
                new FieldMapping
                {
                    SourceId = 188743729,
                    SourceName = "Resource Names",
                    TargetKey = "AssignedTo",
                    TargetLabel = "Assigned To",
                    IsDefault = true
                },
                new FieldMapping
                {
                    SourceId = 188743704,
                    SourceName = "Milestone",
                    TargetKey = "IsMilestone",
                    TargetLabel = "Is Milestone",
                    IsDefault = true
                },
                new FieldMapping
                {
                    SourceId = 188743696,
                    SourceName = "WBS",
                    TargetKey = "WBS",
                    TargetLabel = "WBS",
                    IsDefault = true
                },
                new FieldMapping
                {
                    SourceId = 188743727,
                    SourceName = "Predecessors",
                    TargetKey = "Predecessor",
                    TargetLabel = "Predecessor",
                    IsDefault = true
                }
            };
        }

        private string GetProjectName(string name)
        {
            // Project.Name holds the file name, for example "Plan.mpp", which becomes "Plan".
            return Path.GetFileNameWithoutExtension(name);
        }

        /// <summary>
        /// Recursive. At the top level subprojectTaskId is null and the summary task is emitted
        /// first. For an inserted subproject it carries the id of the task that holds the
        /// subproject, and that task becomes the parent of the subproject's top-level tasks.
        /// </summary>
        private List<SourceTask> GetProjectTasks(Project project, Guid? subprojectTaskId, List<FieldMapping> fieldMappings)
        {
            var projectName = GetProjectName(project.Name);
            var result = new List<SourceTask>();
            // Ids already emitted. A task is emitted only when its parent is already in this list,
            // so tasks must arrive with parents before children.
            var taskIds = new List<Guid>();

            if (!subprojectTaskId.HasValue)
            {
                var summaryTask = project.ProjectSummaryTask;
                var summaryTaskId = new Guid(summaryTask.Guid);
                var sourceSummaryTask = GetSourceTask(summaryTaskId, null, null, summaryTask, fieldMappings);
                // Registering the summary task id lets outline-level-1 tasks, whose OutlineParent
                // is the summary task, pass the parent check below.
                taskIds.Add(summaryTaskId);
                result.Add(sourceSummaryTask);
            }

            _logger.LogDebug("Read {projectName} subprojects", projectName);
            var subprojects = GetSubprojects(project);
            _logger.LogDebug("{subprojectCount} subprojects have been found", subprojects.Count);
            var projectTasks = project.Tasks.Cast<Task>().ToList();
            _logger.LogDebug("{taskCount} tasks have been found in project {projectName}", projectTasks.Count, projectName);

            if (projectTasks.Count == 0)
            {
                return result;
            }

            foreach (var projectTask in projectTasks)
            {
                // Null entries in the interop task collection are skipped.
                if (projectTask == null)
                {
                    continue;
                }

                var taskId = new Guid(projectTask.Guid);
                // Inside a subproject, top-level tasks get no parent here and are attached to the
                // subproject task in GetSourceTask. Every other task uses its outline parent's
                // Guid.
                Guid? parentTaskId = subprojectTaskId.HasValue && projectTask.OutlineLevel <= 1
                    ? (Guid?)null
                    : new Guid(projectTask.OutlineParent.Guid);

                // Tasks whose parent was not emitted are dropped, and so are their descendants,
                // because their ids never enter taskIds.
                if (parentTaskId != null && !taskIds.Contains(parentTaskId.Value))
                {
                    continue;
                }

                taskIds.Add(taskId);
                var task = GetSourceTask(taskId, parentTaskId, subprojectTaskId, projectTask, fieldMappings);
                result.Add(task);

                // sub projects
                var taskSubprojectPath = projectTask.Subproject;

                // Subprojects are keyed by path. The subproject's tasks are appended right after
                // the task that holds them, with that task's id as their parent.
                if (!string.IsNullOrEmpty(taskSubprojectPath) && subprojects.TryGetValue(taskSubprojectPath, out var subproject))
                {
                    var subprojectTasks = GetProjectTasks(subproject, task.Id, fieldMappings);
                    result.AddRange(subprojectTasks);
                }
            }

            return result;
        }

        /// <summary>
        /// Combines the task's basic properties, resources, predecessors and mapped field values
        /// into one SourceTask. EffortDriven is read only for fixed-units tasks and is null for all
        /// others.
        /// </summary>
        private SourceTask GetSourceTask(Guid taskId, Guid? parentTaskId, Guid? subprojectTaskId, Task task, List<FieldMapping> fieldMappings)
        {
            var taskType = GetTargetTaskType(task);

            var sourceTask = new SourceTask
            {
                Id = taskId,
                UniqueId = task.UniqueID,
                Name = task.Name,
                IsActive = task.Active,
                IsSummary = task.Summary,
                TaskType = taskType,
                EffortDriven = taskType == TargetTaskType.FixedUnits ? GetEffortDriven(task) : (bool?)null
            };

            // Same rule as in GetProjectTasks: top-level tasks of a subproject hang under the task
            // that contains the subproject.
            if (subprojectTaskId != null && task.OutlineLevel <= 1)
            {
                sourceTask.ParentId = subprojectTaskId;
            }
            else
            {
                sourceTask.ParentId = parentTaskId;
            }

            // Resources listed here carry no units; units per assignment are read only through the
            // Assignments field type in GetFieldValue.
            foreach (Resource resource in task.Resources)
            {
                var sourceResource = new SourceResource
                {
                    Id = new Guid(resource.Guid),
                    Name = resource.Name,
                    Email = resource.EMailAddress
                };
                sourceTask.Resources.Add(sourceResource);
            }

            sourceTask.PredecessorTasks = ParsePredecessors(task);

            // A null or empty mapping list leaves FieldValues untouched.
            if (fieldMappings?.Count > 0)
            {
                ReadFieldValues(sourceTask, task, fieldMappings);
            }

            return sourceTask;
        }

        /// <summary>
        /// Adds one SourceFieldValue per mapping, in mapping order. Each value carries the field's
        /// id, name and type alongside the value that was read.
        /// </summary>
        private void ReadFieldValues(SourceTask sourceTask, Task task, List<FieldMapping> fieldMappings)
        {
            foreach (var mapping in fieldMappings)
            {
                // A mapping with neither a source name nor a target key is ignored.
                if (string.IsNullOrEmpty(mapping.SourceName) && string.IsNullOrEmpty(mapping.TargetKey))
                {
                    continue;
                }

                // Known fields supply type and property metadata. An unknown id falls back to a
                // text field named after the mapping, so custom fields still produce a value.
                var field = TaskFields.All.FirstOrDefault(s => s.Id == mapping.SourceId);

                if (field == null)
                {
                    field = new SourceField
                    {
                        Id = mapping.SourceId,
                        Name = mapping.SourceName,
                        Type = SourceFieldType.Text
                    };
                }

                var fieldValue = new SourceFieldValue
                {
                    Id = field.Id,
                    Name = field.Name,
                    Type = field.Type,
                    Value = GetFieldValue(task, field)
                };

                sourceTask.FieldValues.Add(fieldValue);
            }
        }

        /// <summary>
        /// Returns null when the value cannot be read. Read failures are logged as warnings instead
        /// of stopping the whole task export.
        /// </summary>
        private object GetFieldValue(Task task, SourceField field)
        {
            object fieldValue = null;

            // Durations take priority over PropertyName, because GetDurationValue needs both the
            // display text and the property value.
            if (field.Type == SourceFieldType.Duration)
            {
                fieldValue = GetDurationValue(task, field);
            }
            else if (!string.IsNullOrEmpty(field.PropertyName))
            {
                // An empty Start or Finish text means the task has no date, so null is returned
                // instead of the property value.
                if (field.PropertyName == "Start" && string.IsNullOrEmpty(task.StartText))
                {
                    fieldValue = null;
                }
                else if (field.PropertyName == "Finish" && string.IsNullOrEmpty(task.FinishText))
                {
                    fieldValue = null;
                }
                else if (field.Type == SourceFieldType.Assignments)
                {
                    var resources = new List<SourceResource>();

                    foreach (Assignment assignment in task.Assignments)
                    {
                        var resource = assignment.Resource;
                        if (resource == null)
                        {
                            continue;
                        }

                        var sourceResource = new SourceResource
                        {
                            Id = new Guid(resource.Guid),
                            Name = resource.Name,
                            Email = resource.EMailAddress,
                            Units = GetAssignmentUnits(assignment, resource, task)
                        };
                        resources.Add(sourceResource);
                    }

                    fieldValue = resources;
                }
                else
                {
                    try
                    {
                        // Reflection reads the interop property by name. A name that does not
                        // resolve to a property ends in an exception, which lands in the catch and
                        // is logged.
                        fieldValue = GetTaskPropertyValue(task, field.PropertyName);
                    }
                    catch
                    {
                        _logger.LogWarning("Unable to get value of property \"{propertyName}\" for task \"{taskName}\" ({taskId})", field.PropertyName, task.Name, task.UniqueID);
                    }
                }
            }
            else
            {
                try
                {
                    // Without a property name, the field id is cast to PjField and read as its
                    // display text.
                    fieldValue = task.GetField((PjField)field.Id);
                }
                catch
                {
                    _logger.LogWarning("Unable to get value of field \"{fieldName}\" ({fieldId}) for task \"{taskName}\" ({taskId})", field.Name, field.Id, task.Name, task.UniqueID);
                }
            }

            return fieldValue;
        }

        /// <summary>
        /// Maps only fixed-units tasks to FixedUnits; every other type, and any read failure,
        /// becomes Flexible.
        /// </summary>
        private TargetTaskType GetTargetTaskType(Task task)
        {
            try
            {
                return task.Type == PjTaskFixedType.pjFixedUnits
                    ? TargetTaskType.FixedUnits
                    : TargetTaskType.Flexible;
            }
            catch
            {
                _logger.LogWarning("Unable to get the task type of task \"{taskName}\" ({taskId})", task.Name, task.UniqueID);
                return TargetTaskType.Flexible;
            }
        }

        private bool GetEffortDriven(Task task)
        {
            try
            {
                // The interop value is converted with Convert.ToBoolean; a null value gives false.
                return task.EffortDriven != null && Convert.ToBoolean(task.EffortDriven);
            }
            catch
            {
                _logger.LogWarning("Unable to get the Effort Driven flag of task \"{taskName}\" ({taskId})", task.Name, task.UniqueID);
                return false;
            }
        }

        /// <summary>
        /// Units are returned as a percentage rounded to two decimals, for example 0.5 gives 50.00
        /// and 1.25 gives 125.00. Non-work resources and missing units give null.
        /// </summary>
        private decimal? GetAssignmentUnits(Assignment assignment, Resource resource, Task task)
        {
            try
            {
                if (resource.Type != PjResourceTypes.pjResourceTypeWork)
                {
                    return null;
                }

                dynamic assignmentUnits = assignment.Units;

                if (assignmentUnits == null)
                {
                    return null;
                }

                return Math.Round(Convert.ToDecimal(assignmentUnits) * 100, 2);
            }
            catch
            {
                _logger.LogWarning(
                    "Unable to get assignment units of resource \"{resourceName}\" for task \"{taskName}\" ({taskId})",
                    resource.Name, task.Name, task.UniqueID);

                return null;
            }
        }

        /// <summary>
        /// Looks up the PropertyInfo once per name and reuses it from _taskProperties. A name that
        /// is not found is cached as null too.
        /// </summary>
        private object GetTaskPropertyValue(Task task, string propertyName)
        {
            if (!_taskProperties.TryGetValue(propertyName, out var taskProperty))
            {
                taskProperty = GetTaskType().GetProperty(propertyName);
                _taskProperties[propertyName] = taskProperty;
            }

            return taskProperty.GetValue(task, null);
        }

        private static Type GetTaskType()
        {
            if (_taskType == null)
            {
                // Finds the loaded interop assembly by its simple name and takes the Task type
                // from it. First throws when no such assembly is loaded.
                _taskType = AppDomain.CurrentDomain.GetAssemblies().First(s => string.Equals(s.GetName().Name, "Microsoft.Office.Interop.MSProject")).GetType("Microsoft.Office.Interop.MSProject.Task");
            }

            return _taskType;
        }

        /// <summary>
        /// Returns an empty list when the task has no predecessor tasks or no predecessor text.
        /// Entries that cannot be parsed or resolved are logged at debug level and skipped, so the
        /// result can be shorter than the text.
        /// </summary>
        private List<SourcePredecessorTask> ParsePredecessors(Task task)
        {
            var result = new List<SourcePredecessorTask>();

            if (task.PredecessorTasks.Count == 0)
            {
                return result;
            }

            var predecessorText = task.Predecessors;

            if (string.IsNullOrEmpty(predecessorText))
            {
                return result;
            }

            var predecessorTasks = task.PredecessorTasks.Cast<Task>().ToList();

            // Entries are split by the current culture's list separator, for example "," in en-US,
            // to match how the predecessor text is shown.
            foreach (var str in predecessorText.Split(new[] { CultureInfo.CurrentCulture.TextInfo.ListSeparator }, StringSplitOptions.RemoveEmptyEntries))
            {
                var match = _regexPredecessor.Match(str);

                if (!match.Success)
                {
                    _logger.LogDebug("Could not parse predecessors from string {str}", str);
                    continue;
                }

                if (!int.TryParse(match.Groups["taskId"].Value, out var taskId))
                {
                    _logger.LogDebug("Could not parse predecessors from string {str}: task Id could not be parsed", str);
                    continue;
                }

                // The number in the text is the task's row ID, not its unique ID, so it is
                // resolved against the task's own PredecessorTasks.
                var predecessorTask = predecessorTasks.FirstOrDefault(s => s.ID == taskId);
                if (predecessorTask == null)
                {
                    _logger.LogDebug("Could not parse predecessors from string {str}: predecessor task could not be found", str);
                    continue;
                }

                // The entry is added with defaults FS and lag 0 before type and lag are read, so
                // "7" alone yields an FS link with no lag.
                var predecessorResult = new SourcePredecessorTask
                {
                    Id = new Guid(predecessorTask.Guid),
                    Name = predecessorTask.Name,
                    Lag = 0,
                    Type = PredecessorType.FS
                };

                result.Add(predecessorResult);

                // Without a recognised type, both the FS default and lag 0 remain.
                if (string.IsNullOrEmpty(match.Groups["type"].Value) ||
                    !Enum.TryParse(match.Groups["type"].Value, true, out PredecessorType predecessorType))
                {
                    continue;
                }

                predecessorResult.Type = predecessorType;

                // A type without a lag number keeps lag 0.
                if (string.IsNullOrEmpty(match.Groups["lagNumber"].Value) ||
                    !int.TryParse(match.Groups["lagNumber"].Value, out var lagValue))
                {
                    continue;
                }

                predecessorResult.Lag = lagValue;
                var lagSign = match.Groups["lagSign"].Value;
                var lagPeriod = match.Groups["lagPeriod"].Value;

                // The lag is converted to days by the period multiplier and truncated to an int.
                // For example, "3SS-16h" gives 16 × 1/8 = 2, then -2 after the sign; "2FS+1w"
                // gives 5.
                if (!string.IsNullOrEmpty(lagPeriod))
                {
                    predecessorResult.Lag = (int)(lagValue * GetLagPeriodMultiplier(lagPeriod));
                }

                if ("-".Equals(lagSign))
                {
                    predecessorResult.Lag = predecessorResult.Lag * -1;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the raw display text when the field has no property name. It returns the
        /// property value unchanged when the text is empty, the value is not an int, or the locale
        /// has no time periods. Otherwise it returns a DurationValue.
        /// </summary>
        private object GetDurationValue(Task task, SourceField field)
        {
            string strDurValue;
            try
            {
                strDurValue = task.GetField((PjField)field.Id);
            }
            catch
            {
                _logger.LogWarning("Unable to get value of field \"{fieldName}\" ({fieldId}) for task \"{taskName}\" ({taskId})", field.Name, field.Id, task.Name, task.UniqueID);
                return null;
            }

            if (string.IsNullOrEmpty(field.PropertyName))
            {
                return strDurValue;
            }

            object value;
            try
            {
                value = GetTaskPropertyValue(task, field.PropertyName);
            }
            catch
            {
                _logger.LogWarning("Unable to get value of property \"{propertyName}\" for task \"{taskName}\" ({taskId})", field.PropertyName, task.Name, task.UniqueID);
                return null;
            }

            // An empty display text gives no abbreviation to inspect, so the property value is
            // passed through.
            if (string.IsNullOrEmpty(strDurValue))
            {
                return value;
            }

            int duration;
            if (value is int)
            {
                duration = (int)value;
            }
            else
            {
                return value;
            }

            var locale = _currentProjectProApplicationService.GetLocale();

            if (!Duration.TimePeriods.TryGetValue(locale, out var timePeriods))
            {
                return value;
            }

            var resultValue = new DurationValue();
            double days = 1;
            // The first period whose abbreviation appears in the text after its first character
            // sets the coefficient and marks the duration as elapsed. When nothing matches, the
            // coefficient stays 1, so a property value of 480 becomes Hours 480.
            foreach (var timePeriod in timePeriods.Values)
            {
                if (!timePeriod.Value.Abbreviations.Any(s => strDurValue.IndexOf(s, StringComparison.OrdinalIgnoreCase) > 0))
                {
                    continue;
                }
                days = timePeriod.Value.Coefficient;
                resultValue.Elapsed = true;
                break;
            }

            resultValue.Hours = (int)(days * duration);

            return resultValue;
        }

        /// <summary>
        /// Converts a lag period to days, assuming 8-hour days, 5-day weeks, 20-day months and
        /// 240-day years. Unknown periods keep the multiplier 1, so the lag number is used as days.
        /// </summary>
        private double GetLagPeriodMultiplier(string period)
        {
            double multiplier = 1;
            period = period.ToLower();

            switch (period)
            {
                case "days":
                case "day":
                case "d":
                    multiplier = 1;
                    break;
                case "hours":
                case "hour":
                case "h":
                case "hrs":
                    multiplier = 1.0 / 8;
                    break;
                case "weeks":
                case "week":
                case "w":
                    multiplier = 5;
                    break;
                case "months":
                case "month":
                case "mo":
                    multiplier = 20;
                    break;
                case "years":
                case "year":
                case "y":
                    multiplier = 240;
                    break;
            }

            return multiplier;
        }

        /// <summary>
        /// Maps each inserted subproject's path to its loaded Project. If two subprojects share a
        /// path, the later one wins. GetProjectTasks matches this key against Task.Subproject.
        /// </summary>
        private Dictionary<string, Project> GetSubprojects(Project project)
        {
            var result = new Dictionary<string, Project>();

            var subprojects = project.Subprojects;

            if (subprojects != null)
            {
                foreach (Subproject subproject in subprojects)
                {
                    result[subproject.Path] = subproject.SourceProject;
                }
            }

            return result;
        }

        public System.Threading.Tasks.Task Save(SourceProject project, CancellationToken cancellation)
        {
            // The file name contains both Id and Name, but LoadFromFile finds the file by Id
            // alone.
            return SaveToFile(project, GetProjectFileName(project), cancellation);
        }

        private string GetProjectFileName(SourceProject project)
        {
            return string.Format("project_{0}_{1}.json", project.Id, project.Name);
        }

        private async Task<SourceProject> LoadFromFile(SourceProject project, CancellationToken cancellation)
        {
            // If several files contain the Id, the first one returned by Search is read.
            var files = _fileStorageService.Search($"*{project.Id}*");
            if (files == null || files.Length == 0)
            {
                return null;
            }

            var data = await _fileStorageService.ReadAllBytes(files.First(), cancellation);
            var json = Encoding.UTF8.GetString(data);
            var javaScriptSerializer = new JavaScriptSerializer();

            // Deserialises the whole SourceProject, but GetCurrentProject copies over only the
            // mapping-related properties.
            return javaScriptSerializer.Deserialize<SourceProject>(json);
        }

        private System.Threading.Tasks.Task SaveToFile(SourceProject project, string fileName, CancellationToken cancellation)
        {
            var javaScriptSerializer = new JavaScriptSerializer();
            var json = javaScriptSerializer.Serialize(project);
            var data = Encoding.UTF8.GetBytes(json);

            return _fileStorageService.Save(data, fileName, cancellation);
        }

        /// <summary>
        /// One mapping per current resource. Saved targets are matched by resource name, not id,
        /// and a resource with no saved match gets empty target name and email.
        /// </summary>
        private List<ResourceMapping> BuildResourceMapping(Project activeProject, SourceProject savedProject)
        {
            var resources = GetCurrentProjectResources(activeProject);
            var result = new List<ResourceMapping>();

            foreach (var resource in resources)
            {
                var mapping = new ResourceMapping
                {
                    SourceId = resource.Id,
                    SourceName = resource.Name,
                    SourceEmail = resource.Email,
                };

                var savedResource = savedProject?.ResourceMappings
                    .FirstOrDefault(s => s.SourceName == resource.Name);

                mapping.TargetId = savedResource?.TargetId;
                mapping.TargetName = savedResource?.TargetName ?? string.Empty;
                mapping.TargetEmail = savedResource?.TargetEmail ?? string.Empty;

                result.Add(mapping);
            }

            return result;
        }

        private List<FieldMapping> BuildFieldMapping(SourceProject savedProject)
        {
            // A null saved list falls back to the defaults. An empty saved list is kept, and then
            // no field values are read for tasks.
            if (savedProject == null || savedProject.FieldMappings == null)
            {
                return GetDefaultFieldMappings();
            }

            return savedProject.FieldMappings;
        }

        private List<SourceResource> GetCurrentProjectResources(Project activeProject)
        {
            var resources = ReadResources(activeProject);

            return resources
                .OrderBy(s => s.Name)
                .ThenBy(s => s.Email)
                .ToList();
        }

        /// <summary>
        /// Recursive over inserted subprojects. Resources of the project itself are all kept. A
        /// subproject resource is skipped when a resource already collected has the same non-empty
        /// email or the same name, compared case-insensitively, so "Ann" and "ann" count as one.
        /// </summary>
        private List<SourceResource> ReadResources(Project project)
        {
            var resources = new List<SourceResource>();

            foreach (Resource resource in project.Resources)
            {
                var sourceResource = new SourceResource
                {
                    Id = new Guid(resource.Guid),
                    Name = resource.Name,
                    Email = resource.EMailAddress
                };
                resources.Add(sourceResource);
            }

            var subprojects = project.Subprojects;

            if (subprojects != null)
            {
                foreach (Subproject subproject in subprojects)
                {
                    var subprojectResources = ReadResources(subproject.SourceProject);

                    foreach (var resource in subprojectResources)
                    {
                        if (resources.Any(s =>
                            (!string.IsNullOrEmpty(resource.Email) && string.Equals(resource.Email, s.Email, StringComparison.OrdinalIgnoreCase)) ||
                            (string.Equals(resource.Name, s.Name, StringComparison.OrdinalIgnoreCase))))
                        {
                            continue;
                        }

                        resources.Add(resource);
                    }
                }
            }

            return resources;
        }
    }
}
