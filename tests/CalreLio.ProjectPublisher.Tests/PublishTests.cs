/*
 * Runs whole publishes from a plan into an in-process PpmExpressServer. Each test starts a server,
 * optionally seeds its Tenant, and builds a publisher provider over a JSON plan
 * (TestSupport.SamplePlan or a variant). A RecordedProgress collects the status messages. Mappings
 * are edited and saved through ISourceProjectService, and then ImportService or PublishService
 * publishes. The assertions read the tenant's stored JSON and the recorded messages, so they check
 * what the server actually received rather than what the services returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;
using CalreLio.ProjectPublisher.API.Client.Services;
using CalreLio.ProjectPublisher.BL;
using CalreLio.ProjectPublisher.BL.Models;
using CalreLio.ProjectPublisher.BL.Services;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using PpmExpressApi;
using Xunit;
using Task = System.Threading.Tasks.Task;

namespace CalreLio.ProjectPublisher.Tests
{
    public class PublishTests : IDisposable
    {
        private readonly PpmExpressServer _server = TestSupport.StartServer();
        /// <summary>
        /// Collects every progress message of the test, so skip notices, counts and the final
        /// status can be asserted in order.
        /// </summary>
        private readonly RecordedProgress _progress = new RecordedProgress();

        public void Dispose()
        {
            _server.Dispose();
        }

        /// <summary>
        /// Returns the plan's task rows, ignoring any array entry that is not a JSON object.
        /// </summary>
        private static List<JObject> Rows(JObject plan) => ((JArray)plan["tasks"]).OfType<JObject>().ToList();

        /// <summary>
        /// Single throws when no task, or more than one task, carries the name, so task names in
        /// these plans must be unique.
        /// </summary>
        private JObject ServerTask(Guid projectId, string name) =>
            _server.Tenant.GetTasks(projectId.ToString()).Single(t => (string)t["attributes"]["Name"] == name);

        /// <summary>
        /// Ann Lee is mapped to Consts.ResourceToCreateId, and the import tests then find an "Ann
        /// Lee" resource on the server. Bob Stone is mapped to an existing id. Three extra field
        /// mappings are added, each by source id and name. Save persists the changes, and
        /// MappingsModeAndLinkedProjectAreRememberedPerPlan shows that saved state is read back by
        /// later providers over the same plan.
        /// </summary>
        private async System.Threading.Tasks.Task<SourceProject> MappedProject(ServiceProvider publisher, Guid bobId)
        {
            var sourceProjectService = publisher.GetRequiredService<ISourceProjectService>();
            var project = await sourceProjectService.GetCurrentProject(default);
            project.ResourceMappings.Single(m => m.SourceName == "Ann Lee").TargetId = Consts.ResourceToCreateId;
            project.ResourceMappings.Single(m => m.SourceName == "Bob Stone").TargetId = bobId;
            project.FieldMappings.AddRange(new[]
            {
                new FieldMapping { SourceId = 188743723, SourceName = "Baseline Start", TargetKey = TaskFields.TargetBaselineStartField },
                new FieldMapping { SourceId = 188743681, SourceName = "Baseline Work", TargetKey = TaskFields.TargetBaselineEffortField },
                new FieldMapping { SourceId = 188743731, SourceName = "Text1", TargetKey = "Tags" }
            });
            await sourceProjectService.Save(project, default);
            return project;
        }

        [Fact]
        public async Task ImportCreatesProjectResourcesTasksBaselinesAndPredecessors()
        {
            // Stored dates are UTC. With Berlin at UTC+1 in early March, the 07:00 values asserted
            // below correspond to 08:00 local time.
            _server.Tenant.Timezone = "Europe/Berlin";
            // The name differs from the plan's "Bob Stone", so the assignment can only come from
            // the explicit TargetId mapping.
            var bob = _server.Tenant.CreateResource(new JObject { ["attributes"] = new JObject { ["Name"] = "Bob S.", ["Email"] = "bob.stone@example.com" } });
            var publisher = TestSupport.Publisher(_server, TestSupport.SamplePlan(), _progress);
            var project = await MappedProject(publisher, (Guid)bob["id"]);

            // SetProjectDates makes the publish write the project StartDate and FinishDate checked
            // on the next lines.
            var target = await publisher.GetRequiredService<ImportService>().Publish(project, new TargetProject { Name = "Office Move" }, new PublishSettings { SetProjectDates = true }, default);

            var projectAttributes = _server.Tenant.GetProject(target.Id.ToString())["attributes"];
            var ann = _server.Tenant.Resources.Single(r => (string)r["attributes"]["Name"] == "Ann Lee");
            var choose = ServerTask(target.Id, "Choose the new office");
            var sign = ServerTask(target.Id, "Sign the lease");
            Assert.Equal(new DateTime(2026, 3, 2, 7, 0, 0), (DateTime)projectAttributes["StartDate"]);
            Assert.Equal(new DateTime(2026, 3, 11, 16, 0, 0), (DateTime)projectAttributes["FinishDate"]);
            // The order follows the plan. The inactive "Old office party" row is absent, which
            // gives the six of seven tasks reported below.
            Assert.Equal(new[] { "Planning", "Choose the new office", "Sign the lease", "Moving day", "Pack the boxes", "Keys handed over" },
                _server.Tenant.GetTasks(target.Id.ToString()).Select(t => (string)t["attributes"]["Name"]));
            Assert.Equal(ServerTask(target.Id, "Planning")["id"], choose["parentId"]);
            Assert.Null((string)ServerTask(target.Id, "Planning")["parentId"]);
            Assert.Equal("FixedUnits", (string)choose["taskType"]);
            Assert.Equal(3m, (decimal)choose["attributes"]["Duration"]);
            Assert.Equal(24m, (decimal)choose["attributes"]["Effort"]);
            Assert.Equal(100, (int)choose["attributes"]["Progress"]);
            // Text1 is mapped to Tags, and the tags converter prefixes each value with '#'.
            Assert.Equal(new[] { "#Facilities" }, choose["attributes"]["Tags"].ToObject<string[]>());
            Assert.Equal(new DateTime(2026, 3, 2, 7, 0, 0), (DateTime)choose["attributes"]["StartDate"]);
            Assert.Null(choose["attributes"]["DueDate"]);
            // The Baseline Work and Baseline Start mappings added in MappedProject produce these
            // baseline values.
            Assert.Equal(24m, (decimal)choose["baseline"]["Effort"]);
            Assert.Equal(new DateTime(2026, 3, 2, 7, 0, 0), (DateTime)choose["baseline"]["StartDate"]);
            // Both assignments keep their plan units, 50 and 100, in plan order.
            Assert.Equal(new[] { ((Guid)ann["id"], 50m), ((Guid)bob["id"], 100m) },
                sign["attributes"]["AssignedTo"].Select(a => ((Guid)a["id"], (decimal)a["units"])));
            Assert.Equal(choose["id"], sign["attributes"]["Predecessor"][0]["id"]);
            Assert.Equal((2, "FinishToStart"), ((int)ServerTask(target.Id, "Pack the boxes")["attributes"]["Predecessor"][0]["lag"], (string)ServerTask(target.Id, "Pack the boxes")["attributes"]["Predecessor"][0]["type"]));
            Assert.Equal("StartToStart", (string)ServerTask(target.Id, "Keys handed over")["attributes"]["Predecessor"][0]["type"]);
            // Moving day has no Duration after an import, whereas the linked publish test expects
            // 3 for the same task.
            Assert.Null(ServerTask(target.Id, "Moving day")["attributes"]["Duration"]);
            // The message names the task, its row number and the position in the run, for example
            // 7 of 7.
            Assert.Contains("Task \"Old office party\" (#7) skipped due to inactive status - 7 of 7", _progress.Messages);
            Assert.Contains("6 of 7 tasks successfully created.", _progress.Messages);
            Assert.Equal("Completed", _progress.Messages.Last());
        }

        [Fact]
        public async Task ImportIntoExistingProjectReplacesItsTasksAndKeepsTenLevels()
        {
            // A chain of 12 nested levels tests the 10-level limit, and an unnamed root with one
            // child tests skipping.
            var plan = TestSupport.SamplePlan();
            plan["resources"] = new JArray();
            plan["tasks"] = new JArray(Enumerable.Range(1, 12).Select(level => new JObject { ["name"] = $"Level {level}", ["outlineLevel"] = level, ["duration"] = "1 day" })
                .Append(new JObject { ["name"] = "", ["outlineLevel"] = 1 })
                .Append(new JObject { ["name"] = "Under an unnamed task", ["outlineLevel"] = 2 }));
            var existing = _server.Tenant.CreateProject(new JObject { ["attributes"] = new JObject { ["Name"] = "Deep" } });
            // Seeds a task named "Old"; the assertions show it is gone after the import, so an
            // import into an existing project replaces its tasks.
            _server.Tenant.CreateTasks((string)existing["id"], new JArray(new JObject { ["id"] = Guid.NewGuid(), ["attributes"] = new JObject { ["Name"] = "Old" } }), false);
            var publisher = TestSupport.Publisher(_server, plan, _progress);
            var project = await publisher.GetRequiredService<ISourceProjectService>().GetCurrentProject(default);

            // Giving an Id makes the import target that existing project instead of creating a new
            // one.
            await publisher.GetRequiredService<ImportService>().Publish(project, new TargetProject { Id = (Guid)existing["id"], Name = "Deep" }, new PublishSettings(), default);

            var tasks = _server.Tenant.GetTasks((string)existing["id"]);
            // The unnamed row is dropped, and its child is kept under its own name, 13 tasks in
            // all.
            Assert.Equal(Enumerable.Range(1, 12).Select(level => $"Level {level}").Append("Under an unnamed task"), tasks.Select(t => (string)t["attributes"]["Name"]));
            // With its parent skipped, the child becomes a root task.
            Assert.Null((string)ServerTask((Guid)existing["id"], "Under an unnamed task")["parentId"]);
            // Levels 11 and 12 are both placed under Level 9, so they sit at level 10 next to
            // Level 10 instead of going deeper.
            Assert.Equal(ServerTask((Guid)existing["id"], "Level 9")["id"], ServerTask((Guid)existing["id"], "Level 11")["parentId"]);
            Assert.Equal(ServerTask((Guid)existing["id"], "Level 9")["id"], ServerTask((Guid)existing["id"], "Level 12")["parentId"]);
            // After the flattening Level 11 has no children, so it is stored as a plain Task.
            Assert.Equal("Task", (string)ServerTask((Guid)existing["id"], "Level 11")["attributes"]["Type"]);
            Assert.Contains("Task \"\" (#13) skipped due to empty Name - 13 of 14", _progress.Messages);
            // The level-limit warning is the last message, emitted after the task rows.
            Assert.StartsWith("WARN: PPM Express supports a maximum of 10 hierarchical levels", _progress.Messages.Last());
        }

        [Fact]
        public async Task LinkedPublishLinksProjectAndResourcesAndReplacesLinkedTasks()
        {
            _server.EnableMppFileIntegration();
            var plan = TestSupport.SamplePlan();
            var publisher = TestSupport.Publisher(_server, plan, _progress);
            // Bob Stone is created on the server beforehand and mapped by id.
            var project = await MappedProject(publisher, (Guid)_server.Tenant.CreateResource(new JObject { ["attributes"] = new JObject { ["Name"] = "Bob Stone" } })["id"]);
            var publishService = publisher.GetRequiredService<PublishService>();

            var target = await publishService.Publish(project, new TargetProject { Name = "Office Move" }, new PublishSettings(), default);
            // The first ids are kept to prove that the second publish created new tasks rather
            // than reusing them.
            var firstIds = _server.Tenant.GetTasks(target.Id.ToString()).Select(t => (string)t["id"]).ToList();
            var linkedTarget = (await publisher.GetRequiredService<ITargetProjectService>().GetAll(default)).Single();
            // The second publish goes to the linked target returned by ITargetProjectService, the
            // path a user follows on a republish.
            await publishService.Publish(project, linkedTarget, new PublishSettings(), default);

            var tasks = _server.Tenant.GetTasks(target.Id.ToString());
            Assert.Equal(new Guid((string)plan["guid"]), linkedTarget.ConnectedProjectId);
            Assert.Equal(target.Id, project.ConnectedTargetProjectId);
            // Every tenant resource ends up linked with exactly one mppfile source info, including
            // Bob, who existed before the publish.
            Assert.All(_server.Tenant.Resources, r => Assert.Equal("mppfile", (string)r["sourceInfos"].Single()["type"]));
            // The expected externalIds are the plan guid, for the project summary row, followed by
            // each active row's guid. Passing them through new Guid(...).ToString() normalises
            // braced or uppercase plan guids to the server's form.
            Assert.Equal(Rows(plan).Where(r => (bool?)r["active"] != false).Select(r => (string)r["guid"]).Prepend((string)plan["guid"]).Select(g => new Guid(g).ToString()), tasks.Select(t => (string)t["externalId"]));
            // No id from the first publish survives, so linked tasks are replaced, not updated.
            Assert.Empty(firstIds.Intersect(tasks.Select(t => (string)t["id"])));
            Assert.Equal(3m, (decimal)tasks.Single(t => (string)t["attributes"]["Name"] == "Moving day")["attributes"]["Duration"]);
            Assert.Equal(tasks.Single(t => (string)t["attributes"]["Name"] == "Choose the new office")["id"], tasks.Single(t => (string)t["attributes"]["Name"] == "Sign the lease")["attributes"]["Predecessor"][0]["id"]);
            Assert.Equal(29, (int)_server.Tenant.GetProject(target.Id.ToString())["attributes"]["Progress"]);
            // The linked publish is expected to store no baseline, unlike the import.
            Assert.Null(tasks.Single(t => (string)t["attributes"]["Name"] == "Choose the new office")["baseline"]);
        }

        [Fact]
        public async Task MappingsModeAndLinkedProjectAreRememberedPerPlan()
        {
            // Saved state is remembered per plan: a new provider over the same plan sees it, and a
            // plan with another guid does not.
            var plan = TestSupport.SamplePlan();
            var targetProjectId = Guid.NewGuid();
            var first = TestSupport.Publisher(_server, plan, _progress).GetRequiredService<ISourceProjectService>();
            var project = await first.GetCurrentProject(default);
            project.ResourceMappings.Single(m => m.SourceName == "Bob Stone").TargetId = targetProjectId;
            // Dropping the Milestone mapping takes the default 11 field mappings down to the 10
            // asserted for the remembered project.
            project.FieldMappings.RemoveAll(m => m.SourceName == "Milestone");
            project.LastPublishMode = PublishMode.Link;
            project.ConnectedTargetProjectId = targetProjectId;
            await first.Save(project, default);

            var remembered = await TestSupport.Publisher(_server, plan, _progress).GetRequiredService<ISourceProjectService>().GetCurrentProject(default);
            // Changing only the plan guid, here in braced format, makes the plan count as a
            // different plan.
            plan["guid"] = Guid.NewGuid().ToString("B");
            var otherPlan = await TestSupport.Publisher(_server, plan, _progress).GetRequiredService<ISourceProjectService>().GetCurrentProject(default);

            Assert.Equal(PublishMode.Link, remembered.LastPublishMode);
            Assert.Equal(targetProjectId, remembered.ConnectedTargetProjectId);
            Assert.Equal(targetProjectId, remembered.ResourceMappings.Single(m => m.SourceName == "Bob Stone").TargetId);
            Assert.Equal(10, remembered.FieldMappings.Count);
            // The other plan falls back to defaults: no publish mode and all 11 field mappings.
            Assert.Null(otherPlan.LastPublishMode);
            Assert.Equal(11, otherPlan.FieldMappings.Count);
        }
    }
}
