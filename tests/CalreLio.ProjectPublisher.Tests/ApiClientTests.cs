/*
 * Exercises the API client services end to end against an in-process PpmExpressServer. Each test
 * resolves services such as IProjectService or ITaskService from a ServiceProvider built over that
 * server, calls them in a fixed sequence, and then checks either the returned models or the raw
 * JSON that the server's Tenant stored. Server switches such as EnableMppFileIntegration or
 * ThrottleNextRequests are set before the calls that depend on them. Refused calls surface as
 * ApiException, whose StatusCode and GetMessage carry the server's answer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using CalreLio.ProjectPublisher.API.Client.Exceptions;
using CalreLio.ProjectPublisher.API.Client.Models;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;
using CalreLio.ProjectPublisher.API.Client.Services;
using CalreLio.ProjectPublisher.API.Client.Services.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using PpmExpressApi;
using Task = System.Threading.Tasks.Task;
using Xunit;

namespace CalreLio.ProjectPublisher.Tests
{
    public class ApiClientTests : IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor, so the server already exists when
        /// _client is built from it. xUnit creates a new instance for every test, so each test gets
        /// its own empty server.
        /// </summary>
        private readonly PpmExpressServer _server = TestSupport.StartServer();
        private readonly ServiceProvider _client;

        public ApiClientTests()
        {
            _client = TestSupport.ApiClient(_server);
        }

        public void Dispose()
        {
            // The client provider is disposed before the server it talks to.
            _client.Dispose();
            _server.Dispose();
        }

        /// <summary>
        /// GetRequiredService throws if the type is not registered, so a missing registration fails
        /// the test at once instead of yielding null.
        /// </summary>
        private T Get<T>() => _client.GetRequiredService<T>();

        /// <summary>
        /// Only the server-assigned Id is kept, because the tests address projects by that id
        /// afterwards.
        /// </summary>
        private async Task<Guid> CreateProject(string name)
        {
            return (await Get<IProjectService>().Create(new ProjectCreationInformation { Name = name }, default)).Id;
        }

        [Fact]
        public async Task MeSettingsAndTaskFieldsAreRead()
        {
            var user = await Get<IUserService>().Me(default);
            var settings = await Get<ISettingsService>().GetAsync(default);
            var fields = await Get<IFieldService>().GetAll(default);

            Assert.NotEqual(Guid.Empty, user.Id);
            // A freshly started server has no MPP file integration; tests that link call
            // EnableMppFileIntegration first.
            Assert.False(user.Integrations.HasFlag(PPMIntegrations.MPPFile));
            Assert.Equal("UTC", settings.Global.Timezone);
            // The casts assume the concrete settings types, so a field returned with a different
            // settings type fails here with an InvalidCastException.
            Assert.Equal(new[] { "Low", "Medium", "High" }, ((TextFieldSettings)fields.Single(f => f.Key == "Priority").Settings).Options.Select(o => o.Name));
            Assert.Equal(100, ((IntegerFieldSettings)fields.Single(f => f.Key == "Progress").Settings).MaxValue);
        }

        [Fact]
        public async Task ProjectsAreCreatedReadUpdatedAndLinked()
        {
            var projects = Get<IProjectService>();
            var projectId = await CreateProject("Apollo");
            // Linking needs this integration. Without it the server answers Forbidden, as
            // RefusedRequestsCarryTheServerMessage expects for DeleteAllExternal.
            _server.EnableMppFileIntegration();

            // 08:00 UTC is expected back as 08:00. The tenant timezone is UTC, and DateTime
            // equality compares ticks and ignores Kind.
            await projects.Update(projectId, new ProjectUpdateInformation { StartDate = new DateTime(2026, 3, 2, 8, 0, 0, DateTimeKind.Utc), FinishDate = new DateTime(2026, 4, 30, 17, 0, 0, DateTimeKind.Utc) }, default);
            await projects.Link(projectId, new ProjectLinkCreationInformation { ProjectId = Guid.Parse("11111111-2222-3333-4444-555555555555"), ProjectName = "Apollo" }, default);
            // The project is read between Link and Unlink so that the mppfile source info is still
            // present.
            var linked = await projects.Get(projectId, default);
            await projects.Unlink(projectId, default);
            // The server is fresh, so GetAll holds exactly this project, and after Unlink its
            // SourceInfos must be empty.
            var all = await projects.GetAll(default);

            Assert.Equal("Apollo", linked.Name);
            Assert.Equal(new DateTime(2026, 3, 2, 8, 0, 0), linked.StartDate);
            Assert.Equal(new DateTime(2026, 4, 30, 17, 0, 0), linked.FinishDate);
            Assert.Equal("11111111-2222-3333-4444-555555555555", linked.SourceInfos.Single(s => s.Type == "mppfile").Data["projectId"]);
            Assert.Empty(all.Single().SourceInfos);
        }

        [Fact]
        public async Task ResourcesAreCreatedListedAndLinked()
        {
            var resources = Get<IResourceService>();
            // A random source id proves that the value is echoed back rather than invented by the
            // server.
            var sourceId = Guid.NewGuid();
            _server.EnableMppFileIntegration();

            var resource = await resources.Create(new ResourceCreationInformation { Name = "Ann Lee", Email = "ann@example.com" }, default);
            await resources.Link(resource.Id, new ResourceLinkCreationInformation { ResourceId = sourceId, Email = "ann@example.com", DisplayName = "Ann" }, default);
            var linked = (await resources.GetAll(default)).Single();
            await resources.Unlink(resource.Id, default);

            Assert.Equal("ann@example.com", linked.Email);
            // Guid.ToString() gives the lowercase hyphenated form, which is the form the server
            // stores under "resourceId".
            Assert.Equal(sourceId.ToString(), linked.SourceInfos.Single().Data["resourceId"]);
            Assert.Empty((await resources.GetAll(default)).Single().SourceInfos);
        }

        [Fact]
        public async Task TasksAreCreatedInBulkUpdatedBaselinedCalculatedAndDeleted()
        {
            var tasks = Get<ITaskService>();
            var projectId = await CreateProject("Gemini");
            var (summary, first, second) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());

            // The results come back one per row in submission order: two valid rows, one with an
            // empty name and one whose ParentId matches no row. That order is why created[2] and
            // created[3] can be indexed directly.
            var created = await tasks.Create(projectId, new List<TaskCreationInformation>
            {
                new TaskCreationInformation { Id = summary, Name = "Phase", Type = "Summary Task" },
                new TaskCreationInformation { Id = first, ParentId = summary, Name = "Design", TaskType = TargetTaskType.FixedUnits, EffortDriven = true },
                new TaskCreationInformation { Id = second, ParentId = summary, Name = "" },
                new TaskCreationInformation { Id = Guid.NewGuid(), ParentId = Guid.NewGuid(), Name = "Orphan" }
            }, default);
            // The predecessor points at the summary task with a lag of 2.
            await tasks.Update(projectId, first, new TaskUpdateInformation { Predecessor = new List<PredecessorCreationInfo> { new PredecessorCreationInfo { Id = summary, Name = "Phase", Lag = 2 } } }, default);
            var baseline = new TaskUpdateBaselineInformation { TaskId = first };
            // Baseline values go into the BaselineFields dictionary keyed by field key; here the
            // Effort is 16.
            baseline.BaselineFields["Effort"] = 16m;
            var baselined = await tasks.SetBaseline(projectId, new List<TaskUpdateBaselineInformation> { baseline }, default);
            // PercentComplete 40 is expected to end up as the project's Progress attribute.
            await tasks.Calculate(projectId, new ProjectCalculationInformation { Id = Guid.NewGuid(), Name = "Gemini", PercentComplete = 40 }, default);
            var listed = await tasks.GetAll(projectId, default);
            // The stored baseline is read straight from the tenant, because SetBaseline returns
            // only a per-row error.
            var baselineEffort = (int)_server.Tenant.GetTasks(projectId.ToString()).Single(t => (Guid)t["id"] == first)["baseline"]["Effort"];
            await tasks.DeleteAll(projectId, default);

            // Only the two rows without an Error have Data, and their ids keep submission order.
            Assert.Equal(new[] { summary, first }, created.Where(r => r.Error == null).Select(r => r.Data.Id));
            Assert.Equal("Name is required", created[2].Error.Errors.Single().Message);
            Assert.Equal("parentId", created[3].Error.Errors.Single().FieldName);
            Assert.Null(baselined.Single().Error);
            Assert.Equal(16, baselineEffort);
            // Tasks created through Create report SourceType "Ppmx", unlike CreateExternal tasks,
            // which report "MppFile".
            Assert.Equal(new[] { "Ppmx", "Ppmx" }, listed.Select(t => t.SourceType));
            Assert.Equal(40, (int)_server.Tenant.GetProject(projectId.ToString())["attributes"]["Progress"]);
            Assert.Empty(await tasks.GetAll(projectId, default));
        }

        [Fact]
        public async Task LinkedTasksGetServerIdsAndPredecessorsAndAreReplaced()
        {
            var tasks = Get<ITaskService>();
            var projectId = await CreateProject("Mercury");
            var (first, second) = (Guid.NewGuid(), Guid.NewGuid());
            _server.EnableMppFileIntegration();

            var created = await tasks.CreateExternal(projectId, new List<TaskCreationInformation>
            {
                new TaskCreationInformation { Id = first, Name = "Launch" },
                new TaskCreationInformation { Id = second, ParentId = first, Name = "Orbit" }
            }, default);
            // The predecessor payload must use the server Ids from created, not the client ids.
            // The collection initializer adds to the list that the object already holds.
            var predecessors = await tasks.SetExternalTaskPredecessors(projectId, new List<TaskPredecessorsUpdateInformation>
            {
                new TaskPredecessorsUpdateInformation { TaskId = created[1].Data.Id, Predecessors = { new PredecessorCreationInfo { Id = created[0].Data.Id, Type = "StartToStart" } } }
            }, default);
            // Unlike the non-linked Calculate call, no project Id is supplied here.
            await tasks.CalculateExternal(projectId, new ProjectCalculationInformation { Name = "Mercury", PercentComplete = 10 }, default);
            var listed = await tasks.GetAll(projectId, default);
            await tasks.DeleteAllExternal(projectId, default);

            Assert.Equal(new Guid?[] { first, second }, created.Select(r => r.Data.ExternalId));
            Assert.DoesNotContain(created, r => r.Data.Id == first || r.Data.Id == second);
            Assert.Null(predecessors.Single().Error);
            Assert.All(listed, t => Assert.Equal("MppFile", t.SourceType));
            Assert.Empty(await tasks.GetAll(projectId, default));
        }

        [Fact]
        public async Task KeyDateIsCreated()
        {
            var projectId = await CreateProject("Vega");
            var resource = await Get<IResourceService>().Create(new ResourceCreationInformation { Name = "Bo" }, default);

            var keyDate = await Get<IKeyDateService>().Create(projectId, new KeyDateCreationInformation
            {
                Name = "Go live",
                AssignedTo = new List<AssignmentCreationInformation> { new AssignmentCreationInformation { Id = resource.Id } }
            }, default);

            Assert.Equal("Go live", keyDate.Name);
            Assert.Equal(keyDate.Id, (Guid)_server.Tenant.KeyDates.Single()["id"]);
        }

        [Fact]
        public async Task RefusedRequestsCarryTheServerMessage()
        {
            var unknown = Guid.NewGuid();

            // Each refused call is captured as an ApiException so that its message can be compared
            // after the token check.
            var notFound = await Assert.ThrowsAsync<ApiException>(() => Get<IProjectService>().Get(unknown, default));
            var noName = await Assert.ThrowsAsync<ApiException>(() => Get<IProjectService>().Create(new ProjectCreationInformation(), default));
            // The project id is unknown, yet Forbidden rather than not-found is expected, so the
            // plan check answers first for this call.
            var notPermitted = await Assert.ThrowsAsync<ApiException>(() => Get<ITaskService>().DeleteAllExternal(unknown, default));
            // A second provider with a bad token shares the same server; the using block disposes
            // only that provider.
            using (var wrongToken = TestSupport.ApiClient(_server, "not-the-token"))
            {
                var refused = await Assert.ThrowsAsync<ApiException>(() => wrongToken.GetRequiredService<IUserService>().Me(default));

                Assert.Equal(System.Net.HttpStatusCode.Unauthorized, refused.StatusCode);
                Assert.Equal("The API token is not valid", refused.GetMessage());
            }

            Assert.Equal($"Project {unknown} could not be found", notFound.GetMessage());
            Assert.Equal("Name is required", noName.GetMessage());
            Assert.Equal(System.Net.HttpStatusCode.Forbidden, notPermitted.StatusCode);
            Assert.Equal("Publish as linked project is available in the Enterprise plan", notPermitted.GetMessage());
        }

        [Fact]
        public async Task ThrottledRequestIsRetried()
        {
            var watch = Stopwatch.StartNew();
            // The next single request is throttled. The call still succeeds, and the elapsed-time
            // assertion shows that the client waited at least five seconds before retrying.
            _server.ThrottleNextRequests(1);

            var user = await Get<IUserService>().Me(default);

            Assert.NotEqual(Guid.Empty, user.Id);
            Assert.True(watch.Elapsed >= TimeSpan.FromSeconds(5), $"answered after {watch.Elapsed}");
        }
    }
}
