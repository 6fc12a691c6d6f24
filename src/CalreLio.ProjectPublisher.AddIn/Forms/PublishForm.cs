/*
 * Runs a five-page wizard that publishes or imports the current source project's tasks into a
 * target project, chosen through the Publish Mode page, a project page, resource and field mapping
 * pages, and a progress page. Next and Back dispatch on the current tab index, and each step
 * method moves the wizard forward only when its own checks pass. Server data (user, projects,
 * resources, fields) is loaded once the form is shown and handed to the two mapping controllers.
 * Publish saves the mappings, runs either the publish or the import service depending on the mode,
 * and saves the source project again. The form state shared between steps is the selected mode,
 * the selected or typed project, _currentUser, _publishedProjectId and the cancellation source of
 * the running publish.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CalreLio.ProjectPublisher.AddIn.Forms.Controllers;
using Microsoft.Extensions.Logging;
using CalreLio.ProjectPublisher.AddIn.Helpers;
using CalreLio.ProjectPublisher.AddIn.Resources;
using CalreLio.ProjectPublisher.API.Client.Exceptions;
using CalreLio.ProjectPublisher.API.Client.Models;
using CalreLio.ProjectPublisher.API.Client.Services;
using CalreLio.ProjectPublisher.BL.Models;
using CalreLio.ProjectPublisher.BL.Services;
using Task = System.Threading.Tasks.Task;

namespace CalreLio.ProjectPublisher.AddIn.Forms
{
    public partial class PublishForm : LoadingForm
    {
        /// <summary>
        /// Step numbers are tab indices and must match the order in which the designer adds the
        /// pages to tabWizard: mode, project, resource mapping, field mapping, progress.
        /// </summary>
        private const int SELECT_MODE_STEP = 0;
        private const int SELECT_PROJECT_STEP = 1;
        private const int RESOURCE_MAPPING_STEP = 2;
        private const int FIELD_MAPPING_STEP = 3;
        private const int PROGRESS_STEP = 4;

        private readonly ILogger _logger;
        private readonly ISourceProjectService _sourceProjectService;
        private readonly ITargetProjectService _targetProjectService;
        private readonly ITargetResourceService _targetResourceService;
        private readonly ITargetFieldService _targetFieldService;
        private readonly PublishService _publishService;
        private readonly ImportService _importService;
        private readonly UIHelper _uiHelper;
        private readonly IUserService _userService;
        private readonly ResourceMappingController _resourceMappingController;
        private readonly FieldMappingController _fieldMappingController;
        private readonly ToolTip _toolTip;

        /// <summary>
        /// Id of the project returned by a successful publish; Guid.Empty before that, and reset at
        /// the start of every publish, so it doubles as the "succeeded" flag for Open, Finish and
        /// the closing notice.
        /// </summary>
        private Guid _publishedProjectId;
        /// <summary>
        /// Set by Finish so FormClosing does not show the import-finished notice a second time.
        /// </summary>
        private bool _btnFinishClicked;
        /// <summary>
        /// Stays null until LoadProjects gets it from the user service; IsMppFileIntegrationEnabled
        /// treats null as permitted.
        /// </summary>
        private User _currentUser;
        /// <summary>
        /// Non-null only while Publish is running; the cancel button and FormClosing use it to tell
        /// whether a publish is in progress.
        /// </summary>
        private CancellationTokenSource _ctsPublish;

        public PublishForm(
            ILogger logger,
            ISourceProjectService sourceProjectService,
            ITargetProjectService targetProjectService,
            ITargetResourceService targetResourceService,
            ITargetFieldService targetFieldService,
            UIHelper uiHelper,
            Services.ProgressService progressService,
            PublishService publishService,
            ImportService importService,
            IUserService userService)
        {
            InitializeComponent();
            // The progress service is given the bar and text box here and not kept, so publish
            // progress reaches the UI only through whatever it does with them.
            progressService.Init(pbPublish, txtProgressMessages);
            _logger = logger;
            _sourceProjectService = sourceProjectService;
            _targetProjectService = targetProjectService;
            _targetResourceService = targetResourceService;
            _targetFieldService = targetFieldService;
            _uiHelper = uiHelper;
            _userService = userService;

            // With the designer's Fixed size mode this shrinks the tab headers to a one-pixel
            // strip, so the pages are switched by the Back and Next buttons instead of visible
            // tabs.
            tabWizard.ItemSize = new Size(0, 1);

            _resourceMappingController = new ResourceMappingController(
                gvResources, columnTargetResource,
                llCreateResource, llClear, llAutoMap,
                llSaveResourceMappingToCsv, llLoadResourceMappingFromCsv);

            _fieldMappingController = new FieldMappingController(
                gvFieldMappings, columnTargetField,
                llReset, llAdd, llDelete, llSaveFieldMappingToCsv, llLoadFieldMappingFromCsv,
                llTaskFieldMappingDescription);

            _toolTip = new ToolTip();

            // Setting the index raises SelectedIndexChanged, which fills the mode description;
            // _currentUser is still null here, so no mode is refused yet.
            ddlPublishMode.SelectedIndex = (int)PublishMode.Import;
            _publishService = publishService;
            _importService = importService;
        }

        /// <summary>
        /// Casting the index ties the enum values to the item order in ddlPublishMode, where the
        /// import entry comes first and the linked-project entry second.
        /// </summary>
        private PublishMode PublishMode => (PublishMode)ddlPublishMode.SelectedIndex;

        private async void PublishForm_Shown(object sender, EventArgs e)
        {
            // The loading context supplies the cancellation token; a cancellation while loading
            // closes the wizard with Cancel, while connection and API failures are handled inside
            // LoadProjects.
            using (var context = StartLoading(btnNext, ddlPublishMode))
            {
                try
                {
                    await LoadProjects(context.Cancellation);
                }
                catch (OperationCanceledException)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
            }
        }

        private void ddlPublishMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reverting the index raises this handler again with Import selected, so the
            // description is written by the nested call and then once more by this one.
            if (PublishMode == PublishMode.Link && !IsMppFileIntegrationEnabled())
            {
                // do not select Publish As Linked Project mode if the feature is not permitted for the user
                ddlPublishMode.SelectedIndex = (int)PublishMode.Import;
            }

            if (PublishMode == PublishMode.Link)
            {
                lblPublishModeDescription.Text = Messages.PublishModeLinkDescription;
            }
            else
            {
                lblPublishModeDescription.Text = Messages.PublishModeImportDescription;
            }
        }

        private void ddlPublishMode_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Item indices map to PublishMode the same way as SelectedIndex; a Link item the user
            // may not use is drawn in light gray with no background or focus rectangle so it does
            // not look selectable.
            var publishMode = (PublishMode)e.Index;
            if (publishMode == PublishMode.Link && !IsMppFileIntegrationEnabled())
            {
                e.Graphics.DrawString(
                    (string)ddlPublishMode.Items[e.Index],
                    ddlPublishMode.Font,
                    Brushes.LightGray,
                    e.Bounds);
            }
            else
            {
                e.DrawBackground();
                e.Graphics.DrawString(
                    (string)ddlPublishMode.Items[e.Index],
                    ddlPublishMode.Font,
                    Brushes.Black,
                    e.Bounds);

                e.DrawFocusRectangle();
            }

            // The plan tooltip appears only while the refused Link item is highlighted; any other
            // item hides it.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected && publishMode == PublishMode.Link && !IsMppFileIntegrationEnabled())
            {
                _toolTip.Show(Messages.TooltipAvailableInEnterprisePlan, ddlPublishMode, e.Bounds.Right, e.Bounds.Bottom);
            }
            else
            {
                _toolTip.Hide(ddlPublishMode);
            }
        }

        private void ddlPublishMode_DropDownClosed(object sender, EventArgs e)
        {
            _toolTip.Hide(ddlPublishMode);
        }

        private void ddlProjects_DrawItem(object sender, DrawItemEventArgs e) // DrawMode.OwnerDrawFixed
        {
            TargetProject targetProject = (TargetProject)ddlProjects.Items[e.Index];

            // In Link mode every project that already has a connected source project is grayed,
            // including one connected to the current file; outside Link mode all projects are
            // drawn normally.
            if (PublishMode != PublishMode.Link || targetProject.ConnectedProjectId == Guid.Empty)
            {
                e.DrawBackground();
                e.Graphics.DrawString(
                    targetProject.Name,
                    ddlProjects.Font,
                    Brushes.Black,
                    e.Bounds);

                e.DrawFocusRectangle();
            }
            else
            {
                e.Graphics.DrawString(
                    targetProject.Name,
                    ddlProjects.Font,
                    Brushes.LightGray,
                    e.Bounds);
            }

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // The highlighted item's full name goes into a tooltip at the item's lower-right
                // corner, which helps when long names are cut off by the list width.
                _toolTip.Show(targetProject.FullName, ddlProjects, e.Bounds.Right, e.Bounds.Bottom);
            }
            else
            {
                _toolTip.Hide(ddlProjects);
            }
        }

        /// <summary>
        /// For some reason the item mouse hover tooltip doesn't work, so track the mouse location instead
        /// </summary>
        private void ddlProjects_MouseMove(object sender, MouseEventArgs e)
        {
            // This handler is attached to the project page, not the combo box, so e.Location is in
            // page coordinates and GetChildAtPoint tells whether the pointer is over the combo
            // box.
            if (ddlProjects.SelectedIndex != -1)
            {
                if (ddlProjects == tpSelectProject.GetChildAtPoint(e.Location))
                {
                    var selectedProject = (TargetProject)ddlProjects.Items[ddlProjects.SelectedIndex];
                    _toolTip.Show(selectedProject.Name, this, e.Location);
                }
                else
                {
                    _toolTip.Hide(ddlProjects);
                }
            }
        }

        private void ddlProjects_DropDownClosed(object sender, EventArgs e)
        {
            _toolTip.Hide(ddlProjects);
        }

        private async void ddlProjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            // In Link mode a project linked to a different source project cannot stay selected;
            // the selection is cleared to -1, which raises this handler again and is skipped by
            // the index check.
            if (PublishMode == PublishMode.Link && ddlProjects.SelectedIndex >= 0)
            {
                TargetProject targetProject = (TargetProject)ddlProjects.Items[ddlProjects.SelectedIndex];

                // A project whose ConnectedProjectId equals the current source project's Id is
                // still accepted, so the existing link can be kept.
                SourceProject currentProject = await _sourceProjectService.GetCurrentProject(default);

                if (targetProject.ConnectedProjectId != Guid.Empty && targetProject.ConnectedProjectId != currentProject.Id)
                {
                    ddlProjects.SelectedIndex = -1;
                }
            }
        }

        private void ddlProjects_TextChanged(object sender, EventArgs e)
        {
            // A disabled combo box means the project is already linked; the label is cleared here
            // and SelectPublishMode writes the linked-project text afterwards.
            if (string.IsNullOrEmpty(ddlProjects.Text) || !ddlProjects.Enabled)
            {
                lblProjectConnectionInfo.Text = string.Empty;
            }
            else
            {
                // Typed text is trimmed and compared exactly and case-sensitively with the project
                // names, so "Alpha " matches a project named "Alpha" but "alpha" does not and
                // counts as a new project name.
                string projectName = ddlProjects.Text.Trim();

                TargetProject projectItem = ddlProjects.Items
                    .Cast<TargetProject>()
                    .FirstOrDefault(x => x.Name == projectName);

                // The label text has four forms, link or import combined with an existing or a new
                // project; for example, in Import mode a typed name matching no project uses
                // LabelImportToNewProject.
                if (projectItem != null)
                {
                    // select item in the dropdown if the manually typed name matches
                    ddlProjects.SelectedItem = projectItem;

                    if (PublishMode == PublishMode.Link)
                    {
                        lblProjectConnectionInfo.Text = string.Format(Messages.LabelLinkToExistingProject, projectItem.Name);
                    }
                    else
                    {
                        lblProjectConnectionInfo.Text = string.Format(Messages.LabelImportToExistingProject, projectItem.Name);
                    }
                }
                else if (PublishMode == PublishMode.Link)
                {
                    lblProjectConnectionInfo.Text = string.Format(Messages.LabelLinkToNewProject, projectName);
                }
                else
                {
                    lblProjectConnectionInfo.Text = string.Format(Messages.LabelImportToNewProject, projectName);
                }
            }

            lblProjectConnectionInfo.Visible = true;
        }

        private async void btnUnlink_Click(object sender, EventArgs e)
        {
            // The Unlink button is shown only by SelectPublishMode after it selected the connected
            // project, so SelectedItem and the source project's ConnectedTargetProjectId are
            // expected to be set here.
            if (MessageBox.Show(
                string.Format(Messages.MessageBoxUnlinkText, ((TargetProject)ddlProjects.SelectedItem).Name),
                Messages.MessageBoxCaption,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                using (var context = StartLoading(btnBack, btnNext, btnUnlink))
                {
                    SourceProject currentProject = await _sourceProjectService.GetCurrentProject(context.Cancellation);

                    try
                    {
                        // The server side is unlinked first and the local link is cleared and
                        // saved only after that call returns; on an API failure the method
                        // returns, so the combo box stays locked and the Unlink button stays
                        // visible.
                        await _targetProjectService.Unlink(currentProject.ConnectedTargetProjectId.Value, context.Cancellation);
                        currentProject.ConnectedTargetProjectId = null;

                        await _sourceProjectService.Save(currentProject, context.Cancellation);
                    }
                    catch (ApiException ex)
                    {
                        _logger.LogError(ex, "Unable to unlink project {projectName}", currentProject.Name);
                        MessageBox.Show(
                            string.Format(Messages.MessageBoxUnlinkFailed, ex.GetMessage()),
                            Messages.MessageBoxCaption,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }

                    ddlProjects.SelectedItem = null;

                    // Reloading refreshes every project's ConnectedProjectId, so the formerly
                    // linked project is no longer grayed or rejected in Link mode.
                    await LoadProjects(context.Cancellation);
                }

                // These run after the loading context is disposed, so the project can be chosen
                // again.
                btnUnlink.Visible = false;
                ddlProjects.Enabled = true;
            }
        }

        private async void btnNext_Click(object sender, EventArgs e)
        {
            // Each case validates its own page and changes the tab itself, so Next does nothing on
            // a page whose checks fail or whose dialog is declined.
            switch (tabWizard.SelectedIndex)
            {
                case SELECT_MODE_STEP:
                    await SelectPublishMode();
                    break;

                case SELECT_PROJECT_STEP:
                    await SelectProject();
                    break;

                case RESOURCE_MAPPING_STEP:
                    ValidateResourceMappings();
                    break;

                case FIELD_MAPPING_STEP:
                    await Publish();
                    break;

                case PROGRESS_STEP:
                    Finish();
                    break;
            }
        }

        private async void btnBack_Click(object sender, EventArgs e)
        {
            switch (tabWizard.SelectedIndex)
            {
                // Leaving the project page for the mode page hides Back because the first step has
                // no previous page.
                case SELECT_PROJECT_STEP:
                    tabWizard.SelectedIndex = SELECT_MODE_STEP;
                    btnBack.Visible = false;
                    break;

                case RESOURCE_MAPPING_STEP:
                    tabWizard.SelectedIndex = SELECT_PROJECT_STEP;
                    btnBack.Visible = true;
                    break;

                case FIELD_MAPPING_STEP:
                    tabWizard.SelectedIndex = RESOURCE_MAPPING_STEP;
                    btnBack.Visible = true;
                    break;

                // On the progress page Publish relabels Back as "Open" and shows it only after
                // success, so here it opens the published project instead of navigating.
                case PROGRESS_STEP:
                    await OpenConnectedProject();
                    break;
            }
        }

        private void btnCancelPublish_Click(object sender, EventArgs e)
        {
            // The confirmation box runs its own message loop, so Publish may finish and null
            // _ctsPublish while it is open; the null-conditional call covers that case.
            if (_ctsPublish != null && MessageBox.Show(
                "You are about to cancel publish. Do you want to proceed?",
                Messages.MessageBoxCaption,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Disabling the button stops a second cancellation request while the running
                // publish winds down.
                btnCancelPublish.Enabled = false;
                _ctsPublish?.Cancel();
            }
        }

        private void PublishForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // ask user if he wants to cancel the ongoing publishing
            if (_ctsPublish != null)
            {
                // Answering Yes cancels the publish and lets the form close; No keeps the form
                // open. Either way the import notice below is skipped.
                if (MessageBox.Show(
                    "Publish is still in progress. Do you want to cancel?",
                    Messages.MessageBoxCaption,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    _ctsPublish?.Cancel();
                }
                else
                {
                    e.Cancel = true;
                }

                return;
            }

            // notify user that the import was finished
            if (!_btnFinishClicked && _publishedProjectId != Guid.Empty && PublishMode == PublishMode.Import)
            {
                // Shown only when the window is closed by means other than Finish after a
                // successful import, because Finish shows the same message itself.
                MessageBox.Show(
                    Messages.MessageBoxClosePublishWindow,
                    Messages.MessageBoxCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        private async Task LoadProjects(CancellationToken cancellation)
        {
            // A null connection result closes the wizard with Cancel before any server data is
            // read.
            if (await _uiHelper.EnsureConnection(cancellation) == null)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            SourceProject currentProject = await _sourceProjectService.GetCurrentProject(cancellation);
            // The last mode saved on the source project is restored before the user is known; with
            // _currentUser still null the change handler accepts Link, and the check below reverts
            // it if the user's integrations do not allow it.
            if (currentProject.LastPublishMode == PublishMode.Link)
            {
                ddlPublishMode.SelectedIndex = (int)PublishMode.Link;
            }

            List<TargetProject> targetProjects;
            List<TargetResource> targetResources;
            List<TargetField> targetFields;
            try
            {
                _currentUser = await _userService.Me(cancellation);

                if (!IsMppFileIntegrationEnabled())
                {
                    // fall back to the first publish mode
                    ddlPublishMode.SelectedIndex = (int)PublishMode.Import;
                }

                // The three lists are fetched one after another with the same token; an API
                // failure in any of them closes the wizard with Cancel and skips controller
                // initialization.
                targetProjects = await _targetProjectService.GetAll(cancellation);
                targetResources = await _targetResourceService.GetAll(cancellation);
                targetFields = await _targetFieldService.GetAll(cancellation);
            }
            catch (ApiException ex)
            {
                _logger.LogError(ex, "Unable to read target project and resources");
                MessageBox.Show(
                    "Unable to load PPMX project and resources: " + (ex.FriendlyMessage ?? ex.Message),
                    Messages.MessageBoxCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            // Both controllers receive the mappings saved on the source project together with the
            // server's lists, so earlier mappings can be shown against current targets.
            _resourceMappingController.Init(currentProject.ResourceMappings, targetResources);
            _fieldMappingController.Init(currentProject.FieldMappings, targetFields);
            BindProjects(targetProjects);
        }

        private void BindProjects(List<TargetProject> targetProjects)
        {
            ddlProjects.Items.Clear();
            // A fresh autocomplete collection replaces the old one, so reloading after an unlink
            // does not duplicate the suggestions.
            ddlProjects.AutoCompleteCustomSource = new AutoCompleteStringCollection();

            foreach (TargetProject targetProject in targetProjects)
            {
                ddlProjects.Items.Add(targetProject);
                ddlProjects.AutoCompleteCustomSource.Add(targetProject.Name);
            }
        }

        private async Task SelectPublishMode()
        {
            // The project page is reset each time the mode step is passed, because the mode
            // changes which projects can be chosen and what the labels say.
            lblProjectConnectionInfo.Text = string.Empty;

            btnUnlink.Visible = false;
            ddlProjects.Enabled = true;
            ddlProjects.SelectedItem = null;
            ddlProjects.Text = string.Empty;

            TargetProject connectedProject = null;
            if (PublishMode == PublishMode.Link)
            {
                lblSelectProjectPrompt.Text = Messages.PromptSelectProjectToLink;
                SourceProject currentProject = await _sourceProjectService.GetCurrentProject(default);

                // The link is treated as existing only when it holds both ways: the source points
                // to the target and that target's ConnectedProjectId points back to the source.
                connectedProject = ddlProjects.Items
                    .Cast<TargetProject>()
                    .FirstOrDefault(e => e.Id == currentProject.ConnectedTargetProjectId);
                if (connectedProject is not null && connectedProject.ConnectedProjectId == currentProject.Id)
                {
                    // Disabling the combo box before selecting makes the TextChanged handler clear
                    // the label, so the already-connected text must be written after the
                    // selection.
                    ddlProjects.Enabled = false;
                    btnUnlink.Visible = true;
                    ddlProjects.SelectedItem = connectedProject;

                    lblProjectConnectionInfo.Text = string.Format(Messages.LabelLinkAlreadyConnected, connectedProject.Name);
                }
            }
            else
            {
                lblSelectProjectPrompt.Text = Messages.PromptSelectProjectToImport;
            }

            // The field mapping grid is rebound for the chosen mode each time the mode step is
            // passed.
            _fieldMappingController.Mode = PublishMode;
            _fieldMappingController.BindData();

            tabWizard.SelectedIndex = SELECT_PROJECT_STEP;
            btnBack.Visible = true;
        }

        private async Task OpenConnectedProject()
        {
            using (var context = StartLoading(btnNext))
            {
                await _uiHelper.OpenProject(_publishedProjectId, context.Cancellation);
            }
        }

        private async Task SelectProject()
        {
            // With no selected item a non-empty typed name falls through and is treated later as
            // the name of a new project; only an empty box stops the wizard.
            if (ddlProjects.SelectedItem == null)
            {
                if (string.IsNullOrEmpty(ddlProjects.Text))
                {
                    MessageBox.Show(
                        Messages.MessageBoxSelectProjectText,
                        Messages.MessageBoxCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);

                    return;
                }
            }
            else if (PublishMode == PublishMode.Import)
            {
                int taskCount = 0;
                TargetProject selectedProject = (TargetProject)ddlProjects.SelectedItem;

                // The loading context is disposed before the confirmation box, so the controls are
                // released while the user answers.
                using (var context = StartLoading(btnNext, btnBack, ddlProjects))
                {
                    try
                    {
                        taskCount = await _targetProjectService.GetTaskCount(selectedProject.Id, context.Cancellation);
                    }
                    catch (ApiException ex)
                    {
                        _logger.LogError(ex, "Unable to get project {projectName} task count", selectedProject.Name);
                        MessageBox.Show("Unable to get task count: " + (ex.FriendlyMessage ?? ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // A count of zero moves on without asking; any positive count needs an explicit
                // Yes before the resource page is shown.
                if (taskCount > 0 && DialogResult.Yes != MessageBox.Show(
                    string.Format(Messages.MessageBoxProjectHasTasks, selectedProject.Name),
                    Messages.MessageBoxCaption,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question))
                {
                    return;
                }
            }

            tabWizard.SelectedIndex = RESOURCE_MAPPING_STEP;
            btnBack.Visible = true;
        }

        public void ValidateResourceMappings()
        {
            var rows = _resourceMappingController.GetMapping();

            // A row counts as mapped only with a non-null, non-empty TargetId; for example 5 rows
            // with 5 mapped move on silently, 0 mapped asks the empty-mapping question, and 3
            // mapped asks the incomplete-mapping question.
            int processedCount = rows.Count(e => e.TargetId != null && e.TargetId != Guid.Empty);

            // Short-circuiting means at most one dialog appears; with no rows at all both counts
            // are 0 and the page advances without asking.
            if (processedCount == rows.Count ||
                (processedCount == 0 && MessageBox.Show(Messages.MessageBoxEmptyResourceMapping,
                                                        Messages.MessageBoxCaption,
                                                        MessageBoxButtons.YesNo,
                                                        MessageBoxIcon.Warning) == DialogResult.Yes) ||
                (processedCount > 0 && MessageBox.Show(Messages.MessageBoxIncompleteResourceMapping,
                                                        Messages.MessageBoxCaption,
                                                        MessageBoxButtons.YesNo,
                                                        MessageBoxIcon.Warning) == DialogResult.Yes))
            {
                tabWizard.SelectedIndex = FIELD_MAPPING_STEP;
            }
        }

        private async Task Publish()
        {
            // When the field mapping is invalid the wizard stays on the field mapping page.
            if (!_fieldMappingController.IsFieldMappingValid())
            {
                return;
            }

            // Back is hidden and Next disabled so the wizard cannot be left or restarted while the
            // publish runs; the finally block re-enables Next as Finish.
            tabWizard.SelectedIndex = PROGRESS_STEP;
            btnBack.Visible = false;
            btnNext.Text = "Finish";
            btnCancelPublish.Enabled = true;
            btnNext.Enabled = false;
            _publishedProjectId = Guid.Empty;

            if (PublishMode == PublishMode.Link)
            {
                lblProgress.Text = "Publishing...";
            }
            else
            {
                lblProgress.Text = "Importing...";
            }

            var resourceMappings = _resourceMappingController.GetMapping();
            var fieldMappings = _fieldMappingController.GetFieldMapping();

            TargetProject targetProject = (TargetProject)ddlProjects.SelectedItem;
            // With no selected item a new project object carrying the typed text is passed, and
            // the publish service receives it as the target.
            targetProject ??= new TargetProject { Name = ddlProjects.Text };

            var publishSettings = new PublishSettings()
            {
                SetProjectDates = chbSetProjectDates.Checked
            };

            bool failed = false;

            // The using statement keeps its own reference to the source, so nulling _ctsPublish in
            // the finally block still lets it be disposed when the block ends.
            using (_ctsPublish = new CancellationTokenSource())
            {
                try
                {
                    SourceProject currentProject = await _sourceProjectService.GetCurrentProject(_ctsPublish.Token);
                    // Mappings and mode are saved before publishing, so they are kept even if the
                    // publish is cancelled or fails.
                    currentProject.ResourceMappings = resourceMappings;
                    currentProject.FieldMappings = fieldMappings;
                    currentProject.LastPublishMode = PublishMode;

                    // save mappings
                    await _sourceProjectService.Save(currentProject, _ctsPublish.Token);

                    // publish project
                    targetProject = await GetPublishService().Publish(currentProject, targetProject, publishSettings, _ctsPublish.Token);

                    // set connection info
                    await _sourceProjectService.Save(currentProject, _ctsPublish.Token);

                    // Showing Back as "Open" marks success; Finish reads that visibility to choose
                    // between OK and Cancel.
                    _publishedProjectId = targetProject.Id;
                    btnBack.Text = "Open";
                    btnBack.Visible = true;
                }
                catch (OperationCanceledException)
                {
                    txtProgressMessages.AppendText("Cancelled");
                    _logger.LogWarning("Publish has been cancelled");
                    failed = true;
                }
                catch (ApiException ex)
                {
                    // API failures are reported only in the progress text box; other exceptions
                    // below also get a message box.
                    var msg = ex.GetMessage();
                    txtProgressMessages.AppendText("Publish has been failed: " + msg);
                    _logger.LogError(ex, "Publish has been failed: {error}", ex.Message);
                    failed = true;
                }
                catch (Exception ex)
                {
                    txtProgressMessages.AppendText("Publish has been failed: " + ex.Message);
                    _logger.LogError(ex, "Publish has been failed: {error}", ex.Message);
                    failed = true;
                    MessageBox.Show(
                        string.Format(Messages.MessageBoxPublishFailed, ex.Message),
                        Messages.MessageBoxCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                finally
                {
                    // These run after success, failure or cancellation, so Finish is always
                    // reachable and the form no longer counts as publishing.
                    btnCancelPublish.Enabled = false;
                    btnNext.Enabled = true;
                    _ctsPublish = null;
                    lblProgress.Text = failed ? "Failed" : "Completed";
                }
            }
        }

        private void Finish()
        {
            // The flag is set first because Close raises FormClosing, which must not repeat the
            // import notice.
            _btnFinishClicked = true;

            if (_publishedProjectId != Guid.Empty && PublishMode == PublishMode.Import)
            {
                MessageBox.Show(
                    Messages.MessageBoxClosePublishWindow,
                    Messages.MessageBoxCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }

            // Back is visible on the progress page only after a successful publish, so a failed or
            // cancelled run returns Cancel.
            DialogResult = btnBack.Visible ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }

        private IPublishService GetPublishService()
        {
            // Link mode uses the publish service and Import mode the import service; both are
            // called through the same IPublishService interface.
            return PublishMode == PublishMode.Link ? _publishService : _importService;
        }

        private bool IsMppFileIntegrationEnabled()
        {
            // With no user loaded yet every mode counts as permitted, which lets the saved mode be
            // restored before the check in LoadProjects.
            return _currentUser == null || _currentUser.Integrations.HasFlag(PPMIntegrations.MPPFile);
        }
    }
}
