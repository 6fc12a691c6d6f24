/*
 * Drives the publish wizard end to end on the UI thread that Ui provides. Each test starts the
 * add-in around the sample plan and opens PublishForm against a fresh local PpmExpressServer. It
 * then clicks, types and answers dialogs as a user would, and checks both the form's state and
 * what reached the server. Controls are looked up by name on the current form, and services come
 * from Ioc.Instance, so they belong to whichever add-in StartAddIn started last. Waits use
 * Ui.Until instead of blocking, so async work and dialog answering keep running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalreLio.ProjectPublisher.AddIn;
using CalreLio.ProjectPublisher.AddIn.Forms;
using CalreLio.ProjectPublisher.AddIn.Helpers;
using CalreLio.ProjectPublisher.AddIn.Resources;
using CalreLio.ProjectPublisher.API.Client.Models;
using CalreLio.ProjectPublisher.BL.Models;
using CalreLio.ProjectPublisher.BL.Services;
using MSProjectStandIn;
using Newtonsoft.Json.Linq;
using PpmExpressApi;
using Xunit;

namespace CalreLio.ProjectPublisher.Tests
{
    public class WizardTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own server and its own plan.
        /// </summary>
        private readonly PpmExpressServer _server = TestSupport.StartServer();
        private readonly JObject _plan = TestSupport.SamplePlan();
        private PublishForm _form;

        public void Dispose()
        {
            _server.Dispose();
        }

        /// <summary>
        /// Reads the global container, so the service returned belongs to the add-in started last.
        /// </summary>
        private T Get<T>() => Ioc.Instance.GetService<T>();

        private T Control<T>(string name) where T : Control => _form.Find<T>(name);

        private void StartAddIn(ApiCredential storedCredential)
        {
            new ThisAddIn(new PlanApplication(new PlanProject(_plan))).Startup();
            if (storedCredential != null)
            {
                // Task.Run moves Save off the UI thread. Otherwise awaits inside Save would try to
                // resume on this thread's synchronization context while Wait blocks that thread,
                // and Save would never finish.
                System.Threading.Tasks.Task.Run(() => Get<ICredentialService>().Save(storedCredential, default)).Wait();
            }
        }

        private void OpenWizard()
        {
            StartAddIn(TestSupport.Credential(_server));
            _form = Get<PublishForm>();
            _form.Show();
            // A bound resource grid is the sign that the wizard has finished loading.
            Ui.Until(() => Control<DataGridView>("gvResources").DataSource != null);
        }

        private void Next(int toStep)
        {
            Control<Button>("btnNext").PerformClick();
            // Waits for both the target step and a re-enabled Next button, so the step's loading
            // work is done before the test acts.
            Ui.Until(() => Control<TabControl>("tabWizard").SelectedIndex == toStep && Control<Button>("btnNext").Enabled);
        }

        private void ToFieldMapping(string projectName)
        {
            // Walks from the first step to the field mappings. The project is named by typing, and
            // the resource link marks unmapped resources for creation so that Next reaches step 3.
            Next(1);
            Control<ComboBox>("ddlProjects").Text = projectName;
            Next(2);
            Control<LinkLabel>("llCreateResource").ClickLink();
            Next(3);
        }

        private void RemoveFieldMapping(string sourceName)
        {
            var grid = Control<DataGridView>("gvFieldMappings");
            // Making the row's first cell current selects the row the delete link acts on. The
            // queued Yes answers the confirmation that follows.
            grid.CurrentCell = grid.Rows.Cast<DataGridViewRow>().Single(r => ((FieldMapping)r.DataBoundItem).SourceName == sourceName).Cells[0];
            Ui.Answer("Yes");
            Control<LinkLabel>("llDelete").ClickLink();
        }

        private static Action<Form> ChooseFile(string path) => dialog =>
        {
            // The file name box is the plain ComboBox with an editable drop-down; the exact type
            // check excludes derived combo boxes. The dialog's accept button then confirms the
            // path.
            dialog.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            ((Button)dialog.AcceptButton).PerformClick();
        };

        private List<FieldMapping> FieldRows() =>
            Control<DataGridView>("gvFieldMappings").Rows.Cast<DataGridViewRow>().Select(r => (FieldMapping)r.DataBoundItem).ToList();

        [Fact]
        public void StoredCredentialIsAcceptedAndAWrongTokenIsRefused() => Ui.Run(() =>
        {
            StartAddIn(TestSupport.Credential(_server));
            var accepted = Get<UIHelper>().EnsureConnection(default);
            // Until is used instead of Wait, so the connect dialog and await continuations can
            // still run on this thread.
            Ui.Until(() => accepted.IsCompleted);

            // A stored token that the server refuses opens the connect dialog. The first action
            // records the error and tries another bad token. The second action cancels the dialog
            // when it is shown again, so EnsureConnection yields null.
            StartAddIn(TestSupport.Credential(_server, "expired-token"));
            string firstError = null;
            Ui.InDialog(
                dialog => { firstError = dialog.Find<Label>("lblError").Text; dialog.Find<TextBox>("txtToken").Text = "wrong-token"; dialog.Find<Button>("btnConnect").PerformClick(); },
                dialog => { dialog.Find<Button>("btnCancel").PerformClick(); });
            var refused = Get<UIHelper>().EnsureConnection(default);
            Ui.Until(() => refused.IsCompleted);

            // With nothing stored, the dialog is filled in by hand. A later add-in start reads the
            // credential back, which shows that connecting saved it.
            StartAddIn(null);
            Ui.InDialog(dialog =>
            {
                dialog.Find<TextBox>("txtWebUrl").Text = _server.WebUrl;
                dialog.Find<TextBox>("txtRegion").Text = _server.Region;
                dialog.Find<TextBox>("txtTenant").Text = _server.TenantName;
                dialog.Find<TextBox>("txtToken").Text = _server.Token;
                dialog.Find<Button>("btnConnect").PerformClick();
            });
            var connected = Get<UIHelper>().EnsureConnection(default);
            Ui.Until(() => connected.IsCompleted);
            StartAddIn(null);
            var stored = Get<ICredentialService>().GetCredential(default);
            Ui.Until(() => stored.IsCompleted);

            Assert.Equal(_server.Token, accepted.Result.Token);
            Assert.Equal("Unable to connect to PPM Express: The API token is not valid", firstError);
            Assert.Null(refused.Result);
            Assert.Equal(_server.Token, stored.Result.Token);
            Assert.NotNull(connected.Result.User);
        });

        [Fact]
        public void LinkedModeNeedsTheMppFileIntegration() => Ui.Run(() =>
        {
            OpenWizard();
            var mode = Control<ComboBox>("ddlPublishMode");
            // Without the file integration, the wizard is expected to refuse Link and stay on
            // Import.
            mode.SelectedIndex = (int)PublishMode.Link;
            var withoutIntegration = mode.SelectedIndex;
            // The form is disposed so the second OpenWizard starts with a new form against the
            // changed server.
            _form.Dispose();

            _server.EnableMppFileIntegration();
            OpenWizard();
            mode = Control<ComboBox>("ddlPublishMode");
            mode.SelectedIndex = (int)PublishMode.Link;

            Assert.Equal((int)PublishMode.Import, withoutIntegration);
            Assert.Equal((int)PublishMode.Link, mode.SelectedIndex);
            Assert.Equal(Messages.PublishModeLinkDescription, Control<Label>("lblPublishModeDescription").Text);
        });

        [Fact]
        public void TargetProjectIsChosenOrNamedAndAProjectWithTasksAsksFirst() => Ui.Run(() =>
        {
            var existing = _server.Tenant.CreateProject(new JObject { ["attributes"] = new JObject { ["Name"] = "Existing" } });
            // The existing project already holds a task, which is what triggers the question on
            // Next.
            _server.Tenant.CreateTasks((string)existing["id"], new JArray(new JObject { ["id"] = Guid.NewGuid(), ["attributes"] = new JObject { ["Name"] = "Old" } }), false);
            OpenWizard();
            Next(1);
            var projects = Control<ComboBox>("ddlProjects");
            var label = Control<Label>("lblProjectConnectionInfo");

            // Next with no project chosen shows one message box, answered by the default button,
            // and the wizard stays on the step.
            Control<Button>("btnNext").PerformClick();
            var nothingChosen = Ui.MessageBoxTexts.ToList();
            projects.Text = "Brand New";
            var newProjectLabel = label.Text;
            // Typing an existing name is expected to select that project item and switch the label
            // to the existing-project text.
            projects.Text = "Existing";
            var existingProjectLabel = label.Text;
            // No answer is queued, so the has-tasks question gets the default button and the
            // wizard stays on step 1. Until waits for that second message box.
            Control<Button>("btnNext").PerformClick();
            Ui.Until(() => Ui.MessageBoxTexts.Count == 2 && Control<Button>("btnNext").Enabled);

            Assert.Equal(new[] { Messages.MessageBoxSelectProjectText }, nothingChosen);
            Assert.Equal(string.Format(Messages.LabelImportToNewProject, "Brand New"), newProjectLabel);
            Assert.Equal(string.Format(Messages.LabelImportToExistingProject, "Existing"), existingProjectLabel);
            Assert.Same(projects.Items.Cast<TargetProject>().Single(), projects.SelectedItem);
            Assert.Equal(string.Format(Messages.MessageBoxProjectHasTasks, "Existing"), Ui.MessageBoxTexts[1]);
            Assert.Equal(1, Control<TabControl>("tabWizard").SelectedIndex);
        });

        [Fact]
        public void LinkedProjectCanBeUnlinked() => Ui.Run(() =>
        {
            _server.EnableMppFileIntegration();
            var project = _server.Tenant.CreateProject(new JObject { ["attributes"] = new JObject { ["Name"] = "Linked" } });
            // The link key is the plan's GUID, so the server sees this project as linked to the
            // open plan.
            var fileLink = new JObject { ["ProjectId"] = (string)_plan["guid"], ["FileName"] = "Office Move" };
            _server.Tenant.LinkProject((string)project["id"], fileLink);
            StartAddIn(TestSupport.Credential(_server));
            var sourceProjects = Get<ISourceProjectService>();
            var sourceProject = sourceProjects.GetCurrentProject(default);
            Ui.Until(() => sourceProject.IsCompleted);
            // The source project is marked as connected in Link mode and saved before the wizard
            // opens, so the project step shows the link.
            sourceProject.Result.ConnectedTargetProjectId = (Guid)project["id"];
            sourceProject.Result.LastPublishMode = PublishMode.Link;
            System.Threading.Tasks.Task.Run(() => sourceProjects.Save(sourceProject.Result, default)).Wait();
            OpenWizard();

            Next(1);
            var unlink = Control<Button>("btnUnlink");
            var linkedState = (unlink.Visible, Control<ComboBox>("ddlProjects").Enabled, Control<Label>("lblProjectConnectionInfo").Text);
            // The link is removed on the server first, so the wizard's unlink fails and the link
            // controls stay as they were.
            _server.Tenant.UnlinkProject((string)project["id"]);
            Ui.Answer("Yes");
            unlink.PerformClick();
            // Waits for either outcome: a second message box (the confirmation plus the failure),
            // or the unlink button hiding on success.
            Ui.Until(() => unlink.Enabled && (Ui.MessageBoxTexts.Count == 2 || !unlink.Visible));
            var refusedState = (unlink.Visible, Control<ComboBox>("ddlProjects").Enabled, Ui.MessageBoxTexts.Last());
            // Relinking on the server lets the second unlink succeed. That clears sourceInfos on
            // the server and re-enables the project list.
            _server.Tenant.LinkProject((string)project["id"], fileLink);
            Ui.Answer("Yes");
            unlink.PerformClick();
            Ui.Until(() => !unlink.Visible);

            Assert.Equal((true, false, string.Format(Messages.LabelLinkAlreadyConnected, "Linked")), linkedState);
            Assert.Equal((true, false, string.Format(Messages.MessageBoxUnlinkFailed, "Project \"Linked\" is not linked")), refusedState);
            Assert.Empty(_server.Tenant.GetProject((string)project["id"])["sourceInfos"]);
            Assert.True(Control<ComboBox>("ddlProjects").Enabled);
        });

        [Fact]
        public void ResourcesAreAutoMappedCreatedAndCleared() => Ui.Run(() =>
        {
            // Bob's email is in upper case and Ann's name in lower case, so auto mapping must
            // match regardless of case. The plan's third resource has no match.
            var bob = _server.Tenant.CreateResource(new JObject { ["attributes"] = new JObject { ["Name"] = "Robert Stone", ["Email"] = "BOB.STONE@example.com" } });
            var ann = _server.Tenant.CreateResource(new JObject { ["attributes"] = new JObject { ["Name"] = "ann lee" } });
            OpenWizard();
            var mapping = (List<ResourceMapping>)Control<DataGridView>("gvResources").DataSource;

            Control<LinkLabel>("llAutoMap").ClickLink();
            // Auto mapping leaves an unmatched row as Guid.Empty. Creating then turns only such
            // rows into ResourceToCreateId.
            var autoMapped = mapping.Select(m => m.TargetId).ToList();
            Control<LinkLabel>("llCreateResource").ClickLink();
            var created = mapping.Select(m => m.TargetId).ToList();
            // Yes confirms clearing, which sets every target to null. This confirmation is the
            // first message, skipped below.
            Ui.Answer("Yes");
            Control<LinkLabel>("llClear").ClickLink();
            // Validating an all-empty mapping, then one with a single row filled, gives the two
            // different prompts asserted below.
            _form.ValidateResourceMappings();
            mapping[0].TargetId = (Guid)ann["id"];
            _form.ValidateResourceMappings();
            var prompts = Ui.MessageBoxTexts.Skip(1).ToList();
            var cleared = mapping.Select(m => m.TargetId).ToList();
            // Row 1 gets Bob through the grid. It is the row that the saved CSV must bring back
            // after the next clear.
            Control<DataGridView>("gvResources").EditCell(1, 1, (Guid)bob["id"]);
            var csvFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            Ui.InDialog(ChooseFile(csvFile));
            Control<LinkLabel>("llSaveResourceMappingToCsv").ClickLink();
            // Holding the file with FileShare.None makes the second save fail, so its error
            // message can be checked.
            using (File.Open(csvFile, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Ui.InDialog(ChooseFile(csvFile));
                Control<LinkLabel>("llSaveResourceMappingToCsv").ClickLink();
            }
            var saveError = Ui.MessageBoxTexts.Last();
            Ui.Answer("Yes");
            Control<LinkLabel>("llClear").ClickLink();
            Ui.InDialog(ChooseFile(csvFile));
            // Loading the saved file after a clear is expected to restore row 1 with Bob's id,
            // name and email.
            Control<LinkLabel>("llLoadResourceMappingFromCsv").ClickLink();
            File.Delete(csvFile);

            Assert.Equal(new[] { Messages.MessageBoxEmptyResourceMapping, Messages.MessageBoxIncompleteResourceMapping }, prompts);
            Assert.Equal(0, Control<TabControl>("tabWizard").SelectedIndex);
            Assert.Equal(new Guid?[] { (Guid)ann["id"], (Guid)bob["id"], Guid.Empty }, autoMapped);
            Assert.Equal(new Guid?[] { (Guid)ann["id"], (Guid)bob["id"], BL.Consts.ResourceToCreateId }, created);
            Assert.Equal(new Guid?[] { (Guid)ann["id"], null, null }, cleared);
            Assert.Equal("Unable to save resource mapping to file " + csvFile, saveError);
            Assert.Equal(((Guid?)bob["id"], "Robert Stone", "BOB.STONE@example.com"), (mapping[1].TargetId, mapping[1].TargetName, mapping[1].TargetEmail));
        });

        [Fact]
        public void FieldMappingsAreAddedDeletedAndReset() => Ui.Run(() =>
        {
            OpenWizard();
            ToFieldMapping("Fields");

            // Sends a left click on the first column header through the protected handler, which
            // sorts the rows by source name.
            typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Control<DataGridView>("gvFieldMappings"), new object[] { new DataGridViewCellMouseEventArgs(0, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
            var sorted = FieldRows().Select(m => m.SourceName).ToList();
            // Add appends a row with an empty source, and RemoveFieldMapping then deletes that row
            // again.
            Control<LinkLabel>("llAdd").ClickLink();
            var added = FieldRows().Select(m => m.SourceName).ToList();
            RemoveFieldMapping(string.Empty);
            var afterDelete = FieldRows().Select(m => m.SourceName).ToList();
            // OK confirms the reset, which brings back the default mappings.
            Ui.Answer("OK");
            Control<LinkLabel>("llReset").ClickLink();
            var csvFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            // CreateNew with FileShare.None creates the file and keeps it locked, so the save
            // fails.
            using (File.Open(csvFile, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None))
            {
                Ui.InDialog(ChooseFile(csvFile));
                Control<LinkLabel>("llSaveFieldMappingToCsv").ClickLink();
            }
            File.Delete(csvFile);

            Assert.Equal("Unable to save field mapping to file " + csvFile, Ui.MessageBoxTexts.Last());
            Assert.Equal(sorted.OrderBy(n => n), sorted);
            Assert.Equal(sorted.Append(string.Empty), added);
            Assert.Equal(sorted, afterDelete);
            Assert.Equal(Get<ISourceProjectService>().GetDefaultFieldMappings().Select(m => m.SourceName), FieldRows().Select(m => m.SourceName));
        });

        [Fact]
        public void FieldMappingValidationNamesEachFault() => Ui.Run(() =>
        {
            OpenWizard();
            ToFieldMapping("Validation");
            var grid = Control<DataGridView>("gvFieldMappings");
            // Every fault edits the Milestone row in place, each edit overwriting the previous
            // one.
            var row = FieldRows().FindIndex(m => m.SourceName == "Milestone");

            void Edit(int column, string value)
            {
                grid.EditCell(column, row, value);
            }

            // Each pair holds an edit that breaks one rule and the single message Next must then
            // show. The five broken rules are an empty target, a source already mapped, a target
            // already used, a source field the plan lacks, and a source whose type does not fit
            // its target.
            var faults = new List<(Action, string)>
            {
                (() => Edit(1, string.Empty), Messages.MessageBoxEmptyTaskMapping),
                (() => { Edit(0, "Start"); Edit(1, "Tags"); },
                    string.Format(Messages.InvalidMappingText, string.Format(Messages.MessageBoxDuplicateSourceField, "Start", "Tags"))),
                (() => { Edit(0, "Text1"); Edit(1, "WBS"); },
                    string.Format(Messages.InvalidMappingText, string.Format(Messages.MessageBoxDuplicateTargetField, "WBS", "WBS"))),
                (() => { Edit(0, "Cost Centre"); Edit(1, "Tags"); },
                    string.Format(Messages.InvalidMappingText, string.Format(Messages.InvalidMappingSourceFieldNotFound, "Cost Centre", "Tags"))),
                (() => { Edit(0, "Number1"); Edit(1, "Deadline"); },
                    string.Format(Messages.InvalidMappingText, string.Format(Messages.InvalidMappingTypeMismatch, "Number1", "Deadline")))
            };

            foreach (var (fault, message) in faults)
            {
                fault();
                // The list is cleared after the edits, so only the message raised by Next is
                // compared.
                Ui.MessageBoxTexts.Clear();
                Control<Button>("btnNext").PerformClick();

                Assert.Equal(new[] { message }, Ui.MessageBoxTexts);
                Assert.Equal(3, Control<TabControl>("tabWizard").SelectedIndex);
            }
        });

        [Fact]
        public void ImportRunsFromNextToCompletedOrIsCancelled() => Ui.Run(() =>
        {
            OpenWizard();
            ToFieldMapping("Cancelled Move");
            // Slowing the next server request keeps the import running long enough for the cancel
            // click to land during it.
            _server.ThrottleNextRequests(1);
            Control<Button>("btnNext").PerformClick();
            // Yes confirms the cancellation.
            Ui.Answer("Yes");
            Control<Button>("btnCancelPublish").PerformClick();
            // The label leaves Importing... once the run ends, whether it failed or completed.
            Ui.Until(() => Control<Label>("lblProgress").Text != "Importing...");
            var cancelled = (Control<Label>("lblProgress").Text, Control<TextBox>("txtProgressMessages").Lines.Last());
            _form.Dispose();

            OpenWizard();
            ToFieldMapping("Office Move");

            Control<Button>("btnNext").PerformClick();
            Ui.Until(() => Control<Label>("lblProgress").Text != "Importing...");

            var project = _server.Tenant.Projects.Single(p => (string)p["attributes"]["Name"] == "Office Move");
            Assert.Equal(("Failed", "Cancelled"), cancelled);
            var tasks = _server.Tenant.GetTasks((string)project["id"]);
            Assert.Equal("Completed", Control<Label>("lblProgress").Text);
            // Six tasks reach the server while the progress log reports seven in total, as the 6
            // of 7 line below states.
            Assert.Equal(6, tasks.Count);
            Assert.Equal(new[] { "Keys handed over" }, tasks.Where(t => (string)t["attributes"]["IsMilestone"] == "True").Select(t => (string)t["attributes"]["Name"]));
            Assert.Equal(3, _server.Tenant.Resources.Count);
            Assert.Contains("6 of 7 tasks successfully created.", Control<TextBox>("txtProgressMessages").Lines);
            Assert.Equal(100, Control<ProgressBar>("pbPublish").Value);
            // After completion, the Back button is expected to read Open and be visible.
            Assert.Equal(("Open", true), (Control<Button>("btnBack").Text, Control<Button>("btnBack").Visible));
        });

        [Fact]
        public void OpenShowsThePublishedProjectPage() => Ui.Run(() =>
        {
            // A private bin directory holds a shell script named xdg-open that appends its first
            // argument to opened.txt. With that directory first on PATH, each address launched
            // through xdg-open is recorded in that file.
            var bin = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var opened = Path.Combine(bin, "opened.txt");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "xdg-open"), $"#!/bin/sh\necho \"$1\" >> {opened}\n");
            // chmod marks the script executable. The PATH change uses a colon separator, so this
            // test relies on a Unix-like system.
            System.Diagnostics.Process.Start("chmod", $"+x {bin}/xdg-open").WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                _server.EnableMppFileIntegration();
                OpenWizard();
                Control<ComboBox>("ddlPublishMode").SelectedIndex = (int)PublishMode.Link;
                ToFieldMapping("Office Move");
                // The help link is clicked first, so its address is the first recorded line.
                Control<LinkLabel>("llTaskFieldMappingDescription").ClickLink();
                Control<Button>("btnNext").PerformClick();
                Ui.Until(() => Control<Label>("lblProgress").Text == "Completed");

                // Back, now labelled Open, launches the project page as the second line. Until
                // waits for both lines.
                Control<Button>("btnBack").PerformClick();
                Ui.Until(() => File.Exists(opened) && File.ReadAllLines(opened).Length == 2);

                var project = _server.Tenant.Projects.Single();
                Assert.Equal(new[] { Consts.FieldMappingHelpUrl, $"{_server.WebUrl}/local/@demo/projects/{project["id"]}" }, File.ReadAllLines(opened));
                // In Link mode, the tasks are expected to carry sourceType MppFile.
                Assert.Equal("MppFile", (string)_server.Tenant.GetTasks((string)project["id"]).First()["sourceType"]);
            }
            finally
            {
                // PATH and the script directory are restored even when the test fails, because the
                // tests run one after another in the same process.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(bin, true);
            }
        });
    }
}
