// Stand-in for Microsoft Project: a project read from a plan file (JSON) that a user writes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Office.Interop.MSProject;
using Newtonsoft.Json.Linq;

namespace MSProjectStandIn
{
    public class PlanProject : Project
    {
        private readonly List<PlanTask> _rows;
        private readonly List<PlanResource> _resources;
        private readonly List<PlanSubproject> _subprojects;

        public PlanProject(JObject plan)
        {
            Name = (string)plan["name"] ?? throw new FormatException("A plan needs a name, such as \"Office Move.mpp\"");
            var projectGuid = (string)plan["guid"] ?? StableGuid(Name, "project", 0);
            Aliases = ((JObject)plan["customFields"] ?? new JObject()).Properties().ToDictionary(p => p.Name, p => (string)p.Value);

            _resources = ((JArray)plan["resources"] ?? new JArray()).Select((r, i) => new PlanResource
            {
                UniqueID = (int?)r["uniqueId"] ?? i + 1,
                Guid = (string)r["guid"] ?? StableGuid(Name, "resource", (int?)r["uniqueId"] ?? i + 1),
                Name = (string)r["name"],
                EMailAddress = (string)r["email"] ?? string.Empty,
                Type = "material".Equals((string)r["type"]) ? PjResourceTypes.pjResourceTypeMaterial
                    : "cost".Equals((string)r["type"]) ? PjResourceTypes.pjResourceTypeCost
                    : PjResourceTypes.pjResourceTypeWork
            }).ToList();

            // The summary task is named from the file name less its extension; in MS Project it
            // shows the project's Title, which may differ from the file name.
            var summary = new PlanTask(new JObject { ["name"] = Path.GetFileNameWithoutExtension(Name), ["outlineLevel"] = 0, ["percentComplete"] = plan["percentComplete"] }, 0, projectGuid);
            _rows = ((JArray)plan["tasks"] ?? new JArray()).Select((row, i) => row.Type == JTokenType.Null
                ? null
                : new PlanTask((JObject)row, i + 1, (string)row["guid"] ?? StableGuid(Name, "task", (int?)row["uniqueId"] ?? i + 1))).ToList();

            var parents = new Stack<PlanTask>();
            parents.Push(summary);
            foreach (var (task, row) in _rows.Zip((JArray)plan["tasks"] ?? new JArray(), (t, r) => (t, r)).Where(t => t.t != null))
            {
                while (parents.Peek().OutlineLevel >= task.OutlineLevel)
                {
                    parents.Pop();
                }

                task.OutlineParent = parents.Peek();
                parents.Peek().Children.Add(task);
                parents.Push(task);

                foreach (var assignment in (JArray)row["assignments"] ?? new JArray())
                {
                    var resource = _resources.FirstOrDefault(r => r.Name == (string)assignment["resource"])
                        ?? throw new FormatException($"Task {task.Name}: resource \"{assignment["resource"]}\" is not in the plan");
                    task.AssignmentList.Add(new PlanAssignment(resource, (double?)assignment["units"] ?? 1));
                }

                task.Link(_rows, Aliases);
            }

            summary.Link(_rows, Aliases);
            summary.RollUp();
            ProjectSummaryTask = summary;

            _subprojects = ((JArray)plan["subprojects"] ?? new JArray())
                .Select(s => new PlanSubproject((string)s["path"], new PlanProject((JObject)s["plan"])))
                .ToList();
        }

        public string Name { get; }

        public Task ProjectSummaryTask { get; }

        public Tasks Tasks => new PlanTasks(_rows);

        public Resources Resources => new PlanList<Resource>(_resources);

        public Subprojects Subprojects => new PlanList<Subproject>(_subprojects);

        public Dictionary<string, string> Aliases { get; }

        public static PlanProject Load(string planFile)
        {
            return new PlanProject(JObject.Parse(File.ReadAllText(planFile)));
        }

        /// <summary>
        /// When a plan gives no guid, this derives one from the project name, kind and unique id
        /// with MD5, so reloading the same plan gives the same Guid; MS Project instead keeps the
        /// Guid it generated for the item.
        /// </summary>
        private static string StableGuid(string projectName, string kind, int uniqueId)
        {
            using (var md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes($"{projectName}/{kind}/{uniqueId}"))).ToString("B").ToUpperInvariant();
            }
        }
    }
}
