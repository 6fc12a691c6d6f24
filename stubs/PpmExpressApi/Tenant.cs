// Stand-in for the PPM Express service: one tenant's data in memory, with the service's rules.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace PpmExpressApi
{
    /// <summary>
    /// Keeps projects, resources, key dates and per-project task lists in memory as JSON objects.
    /// Bad input throws an ApiError, except in the bulk calls, which return an error entry for each
    /// failing item. Each task has a sourceType of Ppmx or MppFile, and the server's linked flag
    /// picks which set a call creates, deletes or recalculates. A linked task gets a new id and
    /// keeps the id it was sent as externalId. Task calls need a project made by CreateProject,
    /// which creates that project's task list. Calculate rolls child start and due dates up to
    /// their parents, deepest level first.
    /// </summary>
    public class Tenant
    {
        public const int MppFileIntegration = 0b00_01_00_00_00_00_00_00;
        public const int MaximumTaskLevel = 10;
        public const string PpmxSource = "Ppmx";
        public const string MppFileSource = "MppFile";

        private static readonly string[] _baselineKeys = { "StartDate", "DueDate", "Duration", "Effort", "OriginalEstimate" };

        private readonly Dictionary<Guid, List<JObject>> _tasks = new Dictionary<Guid, List<JObject>>();

        public Tenant(string name)
        {
            Name = name;
            User = new JObject
            {
                ["id"] = Guid.NewGuid(),
                ["logonAccount"] = "manager@" + name + ".example",
                ["email"] = "manager@" + name + ".example",
                ["integrations"] = 0
            };
            Fields = new JArray
            {
                Field("Name", "Name", "Text"),
                Field("Description", "Description", "Text", new JObject { ["isMultiline"] = true }),
                Field("StartDate", "Start Date", "Date"),
                Field("DueDate", "Due Date", "Date"),
                Field("Duration", "Duration", "Decimal"),
                Field("Progress", "Progress, %", "Integer", new JObject { ["minValue"] = 0, ["maxValue"] = 100, ["step"] = 1 }),
                Field("Effort", "Effort", "Decimal"),
                Field("CompletedWork", "Completed Work", "Decimal"),
                Field("RemainingWork", "Remaining Work", "Decimal"),
                Field("OriginalEstimate", "Original Estimate", "Decimal"),
                Field("AssignedTo", "Assigned To", "Resource"),
                Field("IsMilestone", "Is Milestone", "Text"),
                Field("WBS", "WBS", "Text"),
                Field("Predecessor", "Predecessor", "Predecessor"),
                Field("Type", "Type", "Text"),
                Field("Tags", "Tags", "Tags"),
                Field("Priority", "Priority", "Text", new JObject { ["options"] = new JArray(Option("Low"), Option("Medium"), Option("High")) }),
                Field("StoryPoints", "Story Points", "Integer"),
                Field("Cost", "Cost", "Decimal"),
                Field("Notes", "Notes", "Text", new JObject { ["isMultiline"] = true }),
                Field("Deadline", "Deadline", "UniversalDateTime"),
                Field("Link", "Link", "Hyperlink")
            };
        }

        public string Name { get; }

        public JObject User { get; }

        public JArray Fields { get; }

        public string Timezone { get; set; } = "UTC";

        public List<JObject> Projects { get; } = new List<JObject>();

        public List<JObject> Resources { get; } = new List<JObject>();

        public List<JObject> KeyDates { get; } = new List<JObject>();

        public bool MppFileEnabled
        {
            get => ((int)User["integrations"] & MppFileIntegration) != 0;
            set => User["integrations"] = value
                ? (int)User["integrations"] | MppFileIntegration
                : (int)User["integrations"] & ~MppFileIntegration;
        }

        public JObject Settings()
        {
            return new JObject { ["global"] = new JObject { ["culture"] = "en-US", ["timezone"] = Timezone } };
        }

        public JObject GetProject(string id)
        {
            return Projects.FirstOrDefault(p => (string)p["id"] == ParseId(id, "project").ToString())
                ?? throw new ApiError(404, $"Project {id} could not be found");
        }

        public JObject CreateProject(JObject body)
        {
            var attributes = (JObject)body?["attributes"] ?? new JObject();
            RequireName(attributes);

            var project = new JObject
            {
                ["id"] = Guid.NewGuid(),
                ["attributes"] = attributes,
                ["sourceInfos"] = new JArray()
            };
            Projects.Add(project);
            _tasks[(Guid)project["id"]] = new List<JObject>();

            return project;
        }

        public JObject UpdateProject(string id, JObject body)
        {
            var project = GetProject(id);
            var updates = (JObject)body?["updates"] ?? throw new ApiError(400, "No updates were sent");

            foreach (var update in updates.Properties())
            {
                project["attributes"][update.Name] = update.Value;
            }

            var attributes = project["attributes"];
            if (attributes["StartDate"]?.Type == JTokenType.Date && attributes["FinishDate"]?.Type == JTokenType.Date
                && (DateTime)attributes["StartDate"] > (DateTime)attributes["FinishDate"])
            {
                throw new ApiError(400, "Start Date can not be later than Finish Date");
            }

            return project;
        }

        public void LinkProject(string id, JObject body)
        {
            var project = GetProject(id);
            var sourceProjectId = ParseId((string)body?["ProjectId"], "source project");

            var linked = Projects.FirstOrDefault(p => p != project && LinkedProjectId(p) == sourceProjectId.ToString());
            if (linked != null)
            {
                throw new ApiError(400, $"The file is already linked to project \"{linked["attributes"]["Name"]}\"");
            }

            var sourceInfos = (JArray)project["sourceInfos"];
            RemoveMppFileSourceInfo(sourceInfos);
            sourceInfos.Add(new JObject
            {
                ["connectionId"] = Guid.NewGuid(),
                ["type"] = "mppfile",
                ["data"] = new JObject { ["projectId"] = sourceProjectId.ToString(), ["fileName"] = (string)body["FileName"] }
            });
        }

        public void UnlinkProject(string id)
        {
            var project = GetProject(id);

            if (!RemoveMppFileSourceInfo((JArray)project["sourceInfos"]))
            {
                throw new ApiError(400, $"Project \"{project["attributes"]["Name"]}\" is not linked");
            }

            _tasks[(Guid)project["id"]].RemoveAll(t => (string)t["sourceType"] == MppFileSource);
        }

        public JObject CreateResource(JObject body)
        {
            var attributes = (JObject)body?["attributes"] ?? new JObject();
            RequireName(attributes);

            var email = (string)attributes["Email"];
            if (!string.IsNullOrEmpty(email) && Resources.Any(r => string.Equals((string)r["attributes"]["Email"], email, StringComparison.OrdinalIgnoreCase)))
            {
                throw new ApiError(400, $"Resource with email {email} already exists");
            }

            var resource = new JObject
            {
                ["id"] = Guid.NewGuid(),
                ["attributes"] = attributes,
                ["sourceInfos"] = new JArray()
            };
            Resources.Add(resource);

            return resource;
        }

        public void LinkResource(string id, JObject body)
        {
            var resource = GetResource(ParseId(id, "resource"));
            var sourceInfos = (JArray)resource["sourceInfos"];
            RemoveMppFileSourceInfo(sourceInfos);
            sourceInfos.Add(new JObject
            {
                ["connectionId"] = Guid.NewGuid(),
                ["type"] = "mppfile",
                ["data"] = new JObject
                {
                    ["resourceId"] = ParseId((string)body?["ResourceId"], "source resource").ToString(),
                    ["email"] = (string)body["Email"],
                    ["displayName"] = (string)body["DisplayName"]
                }
            });
        }

        public void UnlinkResource(string id)
        {
            var resource = GetResource(ParseId(id, "resource"));

            if (!RemoveMppFileSourceInfo((JArray)resource["sourceInfos"]))
            {
                throw new ApiError(400, $"Resource \"{resource["attributes"]["Name"]}\" is not linked");
            }
        }

        public List<JObject> GetTasks(string projectId)
        {
            return _tasks[(Guid)GetProject(projectId)["id"]];
        }

        public JArray CreateTasks(string projectId, JArray body, bool linked)
        {
            var tasks = GetTasks(projectId);
            var results = new JArray();
            var externalIds = new Dictionary<string, string>();

            foreach (JObject info in body ?? new JArray())
            {
                var sentId = (string)info["id"];
                var attributes = (JObject)info["attributes"] ?? new JObject();
                var errors = new JArray();

                if (string.IsNullOrWhiteSpace((string)attributes["Name"]))
                {
                    errors.Add(FieldError("Name", "Name is required"));
                }

                if (!Guid.TryParse(sentId, out var id) || id == Guid.Empty)
                {
                    errors.Add(FieldError("id", "Task id is required"));
                }
                else if (linked ? externalIds.ContainsKey(sentId) || tasks.Any(t => (string)t["externalId"] == sentId) : FindTask(tasks, sentId) != null)
                {
                    errors.Add(FieldError("id", $"Task {sentId} already exists"));
                }

                var parentId = (string)info["parentId"];
                JObject parent = null;
                if (!string.IsNullOrEmpty(parentId))
                {
                    parent = FindTask(tasks, linked && externalIds.TryGetValue(parentId, out var ownId) ? ownId : parentId);
                    if (parent == null)
                    {
                        errors.Add(FieldError("parentId", $"Parent task {parentId} could not be found"));
                    }
                    else if (!linked && Level(tasks, parent) >= MaximumTaskLevel)
                    {
                        errors.Add(FieldError("parentId", $"A maximum of {MaximumTaskLevel} hierarchical levels is supported"));
                    }
                }

                foreach (var attribute in attributes.Properties())
                {
                    if (attribute.Name != "Name" && !Fields.Any(f => (string)f["key"] == attribute.Name))
                    {
                        errors.Add(FieldError(attribute.Name, $"Field {attribute.Name} does not exist"));
                    }
                }

                foreach (var assignment in attributes["AssignedTo"] as JArray ?? new JArray())
                {
                    if (!Guid.TryParse((string)assignment["id"], out var resourceId) || Resources.All(r => (Guid)r["id"] != resourceId))
                    {
                        errors.Add(FieldError("AssignedTo", $"Resource {assignment["id"]} could not be found"));
                    }
                }

                if (errors.Count > 0)
                {
                    results.Add(new JObject
                    {
                        ["error"] = new JObject { ["id"] = sentId, ["errorMessage"] = null, ["errors"] = errors }
                    });
                    continue;
                }

                var task = new JObject
                {
                    ["id"] = linked ? Guid.NewGuid() : id,
                    ["attributes"] = attributes,
                    ["sourceType"] = linked ? MppFileSource : PpmxSource,
                    ["externalId"] = linked ? sentId : null,
                    ["parentId"] = (string)parent?["id"],
                    ["taskType"] = info["taskType"],
                    ["effortDriven"] = info["effortDriven"]
                };
                tasks.Add(task);

                if (linked)
                {
                    externalIds[sentId] = (string)task["id"];
                }

                results.Add(new JObject { ["data"] = Reply(task) });
            }

            return results;
        }

        public void DeleteTasks(string projectId, bool linked)
        {
            var source = linked ? MppFileSource : PpmxSource;
            GetTasks(projectId).RemoveAll(t => (string)t["sourceType"] == source);
        }

        public JObject UpdateTask(string projectId, string taskId, JObject body)
        {
            var tasks = GetTasks(projectId);
            var task = FindTask(tasks, taskId) ?? throw new ApiError(404, $"Task {taskId} could not be found");
            var updates = (JObject)body?["updates"] ?? throw new ApiError(400, "No updates were sent");

            foreach (var update in updates.Properties())
            {
                if (update.Name == "Predecessor")
                {
                    CheckPredecessors(tasks, task, (JArray)update.Value);
                }
                else if (!Fields.Any(f => (string)f["key"] == update.Name))
                {
                    throw new ApiError(400, $"Field {update.Name} does not exist");
                }

                task["attributes"][update.Name] = update.Value;
            }

            return Reply(task);
        }

        public JArray SetBaselines(string projectId, JArray body)
        {
            var tasks = GetTasks(projectId);
            var results = new JArray();

            foreach (JObject info in body ?? new JArray())
            {
                var taskId = (string)info["taskId"];
                var task = FindTask(tasks, taskId);
                var baseline = (JObject)info["baseline"] ?? new JObject();
                var unknown = baseline.Properties().Select(p => p.Name).Except(_baselineKeys).ToList();

                if (task == null || unknown.Count > 0)
                {
                    results.Add(new JObject
                    {
                        ["error"] = new JObject
                        {
                            ["id"] = taskId,
                            ["errorMessage"] = task == null ? $"Task {taskId} could not be found" : $"Baseline field {unknown[0]} does not exist"
                        }
                    });
                    continue;
                }

                var current = (JObject)task["baseline"] ?? new JObject();
                current.Merge(baseline);
                task["baseline"] = current;
                results.Add(new JObject { ["data"] = Reply(task) });
            }

            return results;
        }

        public JArray SetLinkedPredecessors(string projectId, JArray body)
        {
            var tasks = GetTasks(projectId);
            var results = new JArray();

            foreach (JObject info in body ?? new JArray())
            {
                var taskId = (string)info["id"];
                var task = FindTask(tasks, taskId);

                try
                {
                    if (task == null || (string)task["sourceType"] != MppFileSource)
                    {
                        throw new ApiError(404, $"Linked task {taskId} could not be found");
                    }

                    CheckPredecessors(tasks, task, (JArray)info["predecessor"]);
                    task["attributes"]["Predecessor"] = info["predecessor"];
                    results.Add(new JObject { ["data"] = Reply(task) });
                }
                catch (ApiError error)
                {
                    results.Add(new JObject { ["error"] = new JObject { ["id"] = taskId, ["errorMessage"] = error.Message } });
                }
            }

            return results;
        }

        public void Calculate(string projectId, JObject body, bool linked)
        {
            var project = GetProject(projectId);
            var source = linked ? MppFileSource : PpmxSource;
            var tasks = GetTasks(projectId).Where(t => (string)t["sourceType"] == source).ToList();

            foreach (var task in tasks.OrderByDescending(t => Level(tasks, t)))
            {
                var children = tasks.Where(t => (string)t["parentId"] == (string)task["id"]).ToList();
                var starts = children.Select(c => c["attributes"]["StartDate"]).Where(d => d?.Type == JTokenType.Date).Select(d => (DateTime)d).ToList();
                var dues = children.Select(c => c["attributes"]["DueDate"]).Where(d => d?.Type == JTokenType.Date).Select(d => (DateTime)d).ToList();

                if (starts.Count > 0)
                {
                    task["attributes"]["StartDate"] = starts.Min();
                }

                if (dues.Count > 0)
                {
                    task["attributes"]["DueDate"] = dues.Max();
                }
            }

            if (body?["PercentComplete"] != null && body["PercentComplete"].Type != JTokenType.Null)
            {
                project["attributes"]["Progress"] = body["PercentComplete"];
            }
        }

        public JObject CreateKeyDate(string projectId, JObject body)
        {
            var project = GetProject(projectId);
            var attributes = (JObject)body?["attributes"] ?? new JObject();
            RequireName(attributes);

            foreach (var assignee in attributes["AssignedTo"] as JArray ?? new JArray())
            {
                GetResource(ParseId((string)assignee["id"], "resource"));
            }

            var keyDate = new JObject
            {
                ["id"] = Guid.NewGuid(),
                ["projectId"] = project["id"],
                ["attributes"] = attributes
            };
            KeyDates.Add(keyDate);

            return new JObject { ["id"] = keyDate["id"], ["attributes"] = attributes };
        }

        public string ProjectPage(string projectId)
        {
            var project = GetProject(projectId);
            var rows = GetTasks(projectId).Select(t => $"<tr><td>{Html(t["attributes"]["WBS"])}</td><td>{Html(t["attributes"]["Name"])}</td>"
                + $"<td>{Html(t["attributes"]["StartDate"])}</td><td>{Html(t["attributes"]["DueDate"])}</td><td>{Html(t["sourceType"])}</td></tr>");

            return $"<html><head><title>{Html(project["attributes"]["Name"])}</title></head><body><h1>{Html(project["attributes"]["Name"])}</h1>"
                + "<table><tr><th>WBS</th><th>Name</th><th>Start Date</th><th>Due Date</th><th>Source</th></tr>"
                + string.Concat(rows) + "</table></body></html>";
        }

        private static string Html(JToken value)
        {
            return System.Net.WebUtility.HtmlEncode(value?.ToString() ?? string.Empty);
        }

        private JObject GetResource(Guid id)
        {
            return Resources.FirstOrDefault(r => (Guid)r["id"] == id)
                ?? throw new ApiError(404, $"Resource {id} could not be found");
        }

        private static void CheckPredecessors(List<JObject> tasks, JObject task, JArray predecessors)
        {
            foreach (var predecessor in predecessors ?? new JArray())
            {
                var predecessorId = (string)predecessor["id"];

                if (predecessorId == (string)task["id"])
                {
                    throw new ApiError(400, "A task can not be its own predecessor");
                }

                if (FindTask(tasks, predecessorId) == null)
                {
                    throw new ApiError(400, $"Predecessor task {predecessorId} could not be found");
                }

                var type = (string)predecessor["type"];
                if (type != "FinishToStart" && type != "StartToStart" && type != "FinishToFinish" && type != "StartToFinish")
                {
                    throw new ApiError(400, $"Predecessor type {type} is not supported");
                }
            }
        }

        private static JObject FindTask(List<JObject> tasks, string id)
        {
            return Guid.TryParse(id, out var taskId)
                ? tasks.FirstOrDefault(t => (Guid)t["id"] == taskId)
                : null;
        }

        private static int Level(List<JObject> tasks, JObject task)
        {
            var level = 1;
            for (var parent = FindTask(tasks, (string)task["parentId"]); parent != null; parent = FindTask(tasks, (string)parent["parentId"]))
            {
                level++;
            }

            return level;
        }

        private static JObject Reply(JObject task)
        {
            return new JObject
            {
                ["id"] = task["id"],
                ["attributes"] = task["attributes"],
                ["sourceType"] = task["sourceType"],
                ["externalId"] = task["externalId"]
            };
        }

        private static string LinkedProjectId(JObject project)
        {
            return (string)project["sourceInfos"].FirstOrDefault(s => (string)s["type"] == "mppfile")?["data"]?["projectId"];
        }

        private static bool RemoveMppFileSourceInfo(JArray sourceInfos)
        {
            var mppFileInfos = sourceInfos.Where(s => (string)s["type"] == "mppfile").ToList();
            mppFileInfos.ForEach(s => s.Remove());

            return mppFileInfos.Count > 0;
        }

        private static void RequireName(JObject attributes)
        {
            if (string.IsNullOrWhiteSpace((string)attributes["Name"]))
            {
                throw new ApiError(400, "Name is required");
            }
        }

        private static Guid ParseId(string id, string what)
        {
            return Guid.TryParse(id, out var result)
                ? result
                : throw new ApiError(400, $"The {what} id \"{id}\" is not valid");
        }

        private static JObject FieldError(string fieldName, string message)
        {
            return new JObject { ["fieldName"] = fieldName, ["message"] = message };
        }

        private static JObject Field(string key, string label, string type, JObject settings = null)
        {
            return new JObject
            {
                ["key"] = key,
                ["label"] = label,
                ["type"] = type,
                ["isMultiChoice"] = false,
                ["settings"] = settings
            };
        }

        private static JObject Option(string name)
        {
            return new JObject { ["name"] = name, ["color"] = "#888888" };
        }
    }
}
