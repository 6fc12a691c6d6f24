namespace CalreLio.ProjectPublisher.AddIn.Forms
{
    partial class PublishForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PublishForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabWizard = new System.Windows.Forms.TabControl();
            this.tpSelectMode = new System.Windows.Forms.TabPage();
            this.ddlPublishMode = new System.Windows.Forms.ComboBox();
            this.lblPublishModeDescription = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tpSelectProject = new System.Windows.Forms.TabPage();
            this.lblSetProjectStartDatesWarning = new System.Windows.Forms.Label();
            this.chbSetProjectDates = new System.Windows.Forms.CheckBox();
            this.lblProjectConnectionInfo = new System.Windows.Forms.Label();
            this.lblSelectProjectPrompt = new System.Windows.Forms.Label();
            this.lblSelectProjectTitle = new System.Windows.Forms.Label();
            this.btnUnlink = new System.Windows.Forms.Button();
            this.lblProject = new System.Windows.Forms.Label();
            this.ddlProjects = new System.Windows.Forms.ComboBox();
            this.tpResourceMapping = new System.Windows.Forms.TabPage();
            this.llLoadResourceMappingFromCsv = new System.Windows.Forms.LinkLabel();
            this.llAutoMap = new System.Windows.Forms.LinkLabel();
            this.llSaveResourceMappingToCsv = new System.Windows.Forms.LinkLabel();
            this.llCreateResource = new System.Windows.Forms.LinkLabel();
            this.llClear = new System.Windows.Forms.LinkLabel();
            this.gvResources = new System.Windows.Forms.DataGridView();
            this.columnSourceResource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnTargetResource = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.lblResourceMapping = new System.Windows.Forms.Label();
            this.tpFieldMapping = new System.Windows.Forms.TabPage();
            this.llDelete = new System.Windows.Forms.LinkLabel();
            this.llLoadFieldMappingFromCsv = new System.Windows.Forms.LinkLabel();
            this.llSaveFieldMappingToCsv = new System.Windows.Forms.LinkLabel();
            this.llAdd = new System.Windows.Forms.LinkLabel();
            this.gvFieldMappings = new System.Windows.Forms.DataGridView();
            this.columnSourceField = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnTargetField = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.llReset = new System.Windows.Forms.LinkLabel();
            this.llTaskFieldMappingDescription = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.tpProgress = new System.Windows.Forms.TabPage();
            this.txtProgressMessages = new System.Windows.Forms.TextBox();
            this.btnCancelPublish = new System.Windows.Forms.Button();
            this.pbPublish = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.toolTipMain = new System.Windows.Forms.ToolTip(this.components);
            this.tabWizard.SuspendLayout();
            this.tpSelectMode.SuspendLayout();
            this.tpSelectProject.SuspendLayout();
            this.tpResourceMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvResources)).BeginInit();
            this.tpFieldMapping.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvFieldMappings)).BeginInit();
            this.tpProgress.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabWizard
            // 
            this.tabWizard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabWizard.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
            this.tabWizard.Controls.Add(this.tpSelectMode);
            this.tabWizard.Controls.Add(this.tpSelectProject);
            this.tabWizard.Controls.Add(this.tpResourceMapping);
            this.tabWizard.Controls.Add(this.tpFieldMapping);
            this.tabWizard.Controls.Add(this.tpProgress);
            this.tabWizard.ItemSize = new System.Drawing.Size(90, 24);
            this.tabWizard.Location = new System.Drawing.Point(12, 12);
            this.tabWizard.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabWizard.Name = "tabWizard";
            this.tabWizard.SelectedIndex = 0;
            this.tabWizard.Size = new System.Drawing.Size(760, 477);
            this.tabWizard.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabWizard.TabIndex = 0;
            // 
            // tpSelectMode
            // 
            this.tpSelectMode.Controls.Add(this.ddlPublishMode);
            this.tpSelectMode.Controls.Add(this.lblPublishModeDescription);
            this.tpSelectMode.Controls.Add(this.label3);
            this.tpSelectMode.Controls.Add(this.label4);
            this.tpSelectMode.Controls.Add(this.label5);
            this.tpSelectMode.Location = new System.Drawing.Point(4, 28);
            this.tpSelectMode.Margin = new System.Windows.Forms.Padding(2);
            this.tpSelectMode.Name = "tpSelectMode";
            this.tpSelectMode.Size = new System.Drawing.Size(752, 445);
            this.tpSelectMode.TabIndex = 3;
            this.tpSelectMode.Text = "tpSelectMode";
            // 
            // ddlPublishMode
            // 
            this.ddlPublishMode.BackColor = System.Drawing.SystemColors.Window;
            this.ddlPublishMode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ddlPublishMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlPublishMode.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.ddlPublishMode.FormattingEnabled = true;
            this.ddlPublishMode.Items.AddRange(new object[] {
            "Import MPP tasks to PPM Express Tasks",
            "Publish MPP tasks as a linked project in PPM Express"});
            this.ddlPublishMode.Location = new System.Drawing.Point(12, 100);
            this.ddlPublishMode.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ddlPublishMode.MaxLength = 255;
            this.ddlPublishMode.Name = "ddlPublishMode";
            this.ddlPublishMode.Size = new System.Drawing.Size(456, 30);
            this.ddlPublishMode.TabIndex = 16;
            this.ddlPublishMode.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ddlPublishMode_DrawItem);
            this.ddlPublishMode.SelectedIndexChanged += new System.EventHandler(this.ddlPublishMode_SelectedIndexChanged);
            this.ddlPublishMode.DropDownClosed += new System.EventHandler(this.ddlPublishMode_DropDownClosed);
            // 
            // lblPublishModeDescription
            // 
            this.lblPublishModeDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPublishModeDescription.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblPublishModeDescription.Location = new System.Drawing.Point(8, 133);
            this.lblPublishModeDescription.Name = "lblPublishModeDescription";
            this.lblPublishModeDescription.Size = new System.Drawing.Size(733, 152);
            this.lblPublishModeDescription.TabIndex = 15;
            this.lblPublishModeDescription.Text = resources.GetString("lblPublishModeDescription.Text");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.label3.Location = new System.Drawing.Point(8, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(462, 19);
            this.label3.TabIndex = 14;
            this.label3.Text = "Select how tasks from this MPP file will be added to a PPM Express project";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label4.Location = new System.Drawing.Point(5, 2);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(209, 30);
            this.label4.TabIndex = 13;
            this.label4.Text = "Select Publish Mode";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.label5.Location = new System.Drawing.Point(8, 73);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(93, 19);
            this.label5.TabIndex = 12;
            this.label5.Text = "Publish Mode";
            // 
            // tpSelectProject
            // 
            this.tpSelectProject.BackColor = System.Drawing.SystemColors.Control;
            this.tpSelectProject.Controls.Add(this.lblSetProjectStartDatesWarning);
            this.tpSelectProject.Controls.Add(this.chbSetProjectDates);
            this.tpSelectProject.Controls.Add(this.lblProjectConnectionInfo);
            this.tpSelectProject.Controls.Add(this.lblSelectProjectPrompt);
            this.tpSelectProject.Controls.Add(this.lblSelectProjectTitle);
            this.tpSelectProject.Controls.Add(this.btnUnlink);
            this.tpSelectProject.Controls.Add(this.lblProject);
            this.tpSelectProject.Controls.Add(this.ddlProjects);
            this.tpSelectProject.Location = new System.Drawing.Point(4, 28);
            this.tpSelectProject.Margin = new System.Windows.Forms.Padding(2);
            this.tpSelectProject.Name = "tpSelectProject";
            this.tpSelectProject.Size = new System.Drawing.Size(752, 445);
            this.tpSelectProject.TabIndex = 0;
            this.tpSelectProject.Text = "selectProject";
            this.tpSelectProject.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ddlProjects_MouseMove);
            // 
            // lblSetProjectStartDatesWarning
            // 
            this.lblSetProjectStartDatesWarning.AutoSize = true;
            this.lblSetProjectStartDatesWarning.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Italic);
            this.lblSetProjectStartDatesWarning.Location = new System.Drawing.Point(8, 225);
            this.lblSetProjectStartDatesWarning.Name = "lblSetProjectStartDatesWarning";
            this.lblSetProjectStartDatesWarning.Size = new System.Drawing.Size(535, 19);
            this.lblSetProjectStartDatesWarning.TabIndex = 13;
            this.lblSetProjectStartDatesWarning.Text = "NOTE: Edit permission for the project is required for successful project's fields update";
            // 
            // chbSetProjectDates
            // 
            this.chbSetProjectDates.AutoSize = true;
            this.chbSetProjectDates.Checked = true;
            this.chbSetProjectDates.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbSetProjectDates.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.chbSetProjectDates.Location = new System.Drawing.Point(12, 199);
            this.chbSetProjectDates.Name = "chbSetProjectDates";
            this.chbSetProjectDates.Size = new System.Drawing.Size(709, 23);
            this.chbSetProjectDates.TabIndex = 12;
            this.chbSetProjectDates.Text = "Update project's Start Date and Finish Date fields in PPM Express with the dates from the project summary task";
            this.chbSetProjectDates.UseVisualStyleBackColor = true;
            // 
            // lblProjectConnectionInfo
            // 
            this.lblProjectConnectionInfo.AutoSize = true;
            this.lblProjectConnectionInfo.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblProjectConnectionInfo.Location = new System.Drawing.Point(5, 131);
            this.lblProjectConnectionInfo.Name = "lblProjectConnectionInfo";
            this.lblProjectConnectionInfo.Size = new System.Drawing.Size(386, 19);
            this.lblProjectConnectionInfo.TabIndex = 11;
            this.lblProjectConnectionInfo.Text = "The local project will be connected to the PPM Express project";
            // 
            // lblSelectProjectPrompt
            // 
            this.lblSelectProjectPrompt.AutoSize = true;
            this.lblSelectProjectPrompt.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblSelectProjectPrompt.Location = new System.Drawing.Point(5, 30);
            this.lblSelectProjectPrompt.Name = "lblSelectProjectPrompt";
            this.lblSelectProjectPrompt.Size = new System.Drawing.Size(601, 19);
            this.lblSelectProjectPrompt.TabIndex = 10;
            this.lblSelectProjectPrompt.Text = "Select a PPM Express project or enter a new project name to create a new project in PPM Express";
            // 
            // lblSelectProjectTitle
            // 
            this.lblSelectProjectTitle.AutoSize = true;
            this.lblSelectProjectTitle.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSelectProjectTitle.Location = new System.Drawing.Point(2, 0);
            this.lblSelectProjectTitle.Name = "lblSelectProjectTitle";
            this.lblSelectProjectTitle.Size = new System.Drawing.Size(144, 30);
            this.lblSelectProjectTitle.TabIndex = 9;
            this.lblSelectProjectTitle.Text = "Select Project";
            // 
            // btnUnlink
            // 
            this.btnUnlink.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnUnlink.Location = new System.Drawing.Point(338, 99);
            this.btnUnlink.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnUnlink.Name = "btnUnlink";
            this.btnUnlink.Size = new System.Drawing.Size(120, 32);
            this.btnUnlink.TabIndex = 8;
            this.btnUnlink.Text = "Unlink";
            this.btnUnlink.UseVisualStyleBackColor = true;
            this.btnUnlink.Visible = false;
            this.btnUnlink.Click += new System.EventHandler(this.btnUnlink_Click);
            // 
            // lblProject
            // 
            this.lblProject.AutoSize = true;
            this.lblProject.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.lblProject.Location = new System.Drawing.Point(5, 71);
            this.lblProject.Name = "lblProject";
            this.lblProject.Size = new System.Drawing.Size(51, 19);
            this.lblProject.TabIndex = 1;
            this.lblProject.Text = "Project";
            // 
            // ddlProjects
            // 
            this.ddlProjects.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.ddlProjects.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.ddlProjects.DisplayMember = "Name";
            this.ddlProjects.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ddlProjects.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.ddlProjects.FormattingEnabled = true;
            this.ddlProjects.Location = new System.Drawing.Point(12, 100);
            this.ddlProjects.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ddlProjects.MaxLength = 255;
            this.ddlProjects.Name = "ddlProjects";
            this.ddlProjects.Size = new System.Drawing.Size(320, 30);
            this.ddlProjects.TabIndex = 0;
            this.ddlProjects.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ddlProjects_DrawItem);
            this.ddlProjects.SelectedIndexChanged += new System.EventHandler(this.ddlProjects_SelectedIndexChanged);
            this.ddlProjects.DropDownClosed += new System.EventHandler(this.ddlProjects_DropDownClosed);
            this.ddlProjects.TextChanged += new System.EventHandler(this.ddlProjects_TextChanged);
            // 
            // tpResourceMapping
            // 
            this.tpResourceMapping.BackColor = System.Drawing.SystemColors.Control;
            this.tpResourceMapping.Controls.Add(this.llLoadResourceMappingFromCsv);
            this.tpResourceMapping.Controls.Add(this.llAutoMap);
            this.tpResourceMapping.Controls.Add(this.llSaveResourceMappingToCsv);
            this.tpResourceMapping.Controls.Add(this.llCreateResource);
            this.tpResourceMapping.Controls.Add(this.llClear);
            this.tpResourceMapping.Controls.Add(this.gvResources);
            this.tpResourceMapping.Controls.Add(this.lblResourceMapping);
            this.tpResourceMapping.Location = new System.Drawing.Point(4, 28);
            this.tpResourceMapping.Margin = new System.Windows.Forms.Padding(2);
            this.tpResourceMapping.Name = "tpResourceMapping";
            this.tpResourceMapping.Size = new System.Drawing.Size(752, 445);
            this.tpResourceMapping.TabIndex = 1;
            this.tpResourceMapping.Text = "resourceMapping";
            // 
            // llLoadResourceMappingFromCsv
            // 
            this.llLoadResourceMappingFromCsv.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.llLoadResourceMappingFromCsv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.llLoadResourceMappingFromCsv.AutoSize = true;
            this.llLoadResourceMappingFromCsv.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.llLoadResourceMappingFromCsv.LinkColor = System.Drawing.SystemColors.ControlText;
            this.llLoadResourceMappingFromCsv.Location = new System.Drawing.Point(413, 426);
            this.llLoadResourceMappingFromCsv.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.llLoadResourceMappingFromCsv.Name = "llLoadResourceMappingFromCsv";
            this.llLoadResourceMappingFromCsv.Size = new System.Drawing.Size(104, 19);
            this.llLoadResourceMappingFromCsv.TabIndex = 15;
            this.llLoadResourceMappingFromCsv.TabStop = true;
            this.llLoadResourceMappingFromCsv.Text = "Load From CSV";
            this.toolTipMain.SetToolTip(this.llLoadResourceMappingFromCsv, "Load resource mapping from a CSV file");
            this.llLoadResourceMappingFromCsv.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            // 
            // llAutoMap
            // 
            this.llAutoMap.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.llAutoMap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.llAutoMap.AutoSize = true;
            this.llAutoMap.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.llAutoMap.LinkColor = System.Drawing.SystemColors.ControlText;
            this.llAutoMap.Location = new System.Drawing.Point(5, 426);
            this.llAutoMap.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.llAutoMap.Name = "llAutoMap";
            this.llAutoMap.Size = new System.Drawing.Size(66, 19);
            this.llAutoMap.TabIndex = 14;
            this.llAutoMap.TabStop = true;
            this.llAutoMap.Text = "Automap";
            this.toolTipMain.SetToolTip(this.llAutoMap, "Automatically map existing resources from the .mpp file and PPM Express. Resources with the same display names and/or emails will be mapped");
            this.llAutoMap.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            // 
            // llSaveResourceMappingToCsv
            // 
            this.llSaveResourceMappingToCsv.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.llSaveResourceMappingToCsv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.llSaveResourceMappingToCsv.AutoSize = true;
            this.llSaveResourceMappingToCsv.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.llSaveResourceMappingToCsv.LinkColor = System.Drawing.SystemColors.ControlText;
            this.llSaveResourceMappingToCsv.Location = new System.Drawing.Point(329, 426);
            this.llSaveResourceMappingToCsv.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.llSaveResourceMappingToCsv.Name = "llSaveResourceMappingToCsv";
            this.llSaveResourceMappingToCsv.Size = new System.Drawing.Size(84, 19);
            this.llSaveResourceMappingToCsv.TabIndex = 14;
            this.llSaveResourceMappingToCsv.TabStop = true;
            this.llSaveResourceMappingToCsv.Text = "Save To CSV";
            this.toolTipMain.SetToolTip(this.llSaveResourceMappingToCsv, "Save mapping into a CSV file. Mapping can be edited in the CSV file and the re-used for the current or other mpp files");
            this.llSaveResourceMappingToCsv.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            // 
            // llCreateResource
            // 
            this.llCreateResource.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.llCreateResource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.llCreateResource.AutoSize = true;
            this.llCreateResource.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.llCreateResource.LinkColor = System.Drawing.SystemColors.ControlText;
            this.llCreateResource.Location = new System.Drawing.Point(71, 426);
            this.llCreateResource.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.llCreateResource.Name = "llCreateResource";
            this.llCreateResource.Size = new System.Drawing.Size(258, 19);
            this.llCreateResource.TabIndex = 13;
            this.llCreateResource.TabStop = true;
            this.llCreateResource.Text = "Create resource for unmapped resources";
            this.toolTipMain.SetToolTip(this.llCreateResource, "Resources will be created in PPM Express on project publish for all resources with no mapping");
            this.llCreateResource.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            // 
            // llClear
            // 
            this.llClear.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.llClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.llClear.AutoSize = true;
            this.llClear.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.llClear.LinkColor = System.Drawing.SystemColors.ControlText;
            this.llClear.Location = new System.Drawing.Point(708, 426);
            this.llClear.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.llClear.Name = "llClear";
            this.llClear.Size = new System.Drawing.Size(40, 19);
            this.llClear.TabIndex = 12;
            this.llClear.TabStop = true;
            this.llClear.Text = "Clear";
            this.toolTipMain.SetToolTip(this.llClear, "Remove the resource mapping");
            this.llClear.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            // 
            // gvResources
            // 
            this.gvResources.AllowUserToAddRows = false;
            this.gvResources.AllowUserToDeleteRows = false;
            this.gvResources.AllowUserToResizeRows = false;
            this.gvResources.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gvResources.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvResources.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 10F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvResources.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvResources.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvResources.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnSourceResource,
            this.columnTargetResource});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 10F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvResources.DefaultCellStyle = dataGridViewCellStyle2;
            this.gvResources.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.gvResources.Location = new System.Drawing.Point(4, 41);
            this.gvResources.Margin = new System.Windows.Forms.Padding(4);
            this.gvResources.Name = "gvResources";
            this.gvResources.RowHeadersVisible = false;
            this.gvResources.RowHeadersWidth = 55;
            this.gvResources.RowTemplate.Height = 27;
            this.gvResources.ShowEditingIcon = false;
            this.gvResources.Size = new System.Drawing.Size(739, 381);
            this.gvResources.TabIndex = 11;
            // 
            // columnSourceResource
            // 
            this.columnSourceResource.DataPropertyName = "SourceName";
            this.columnSourceResource.HeaderText = "Local Resources";
            this.columnSourceResource.MinimumWidth = 6;
            this.columnSourceResource.Name = "columnSourceResource";
            this.columnSourceResource.ReadOnly = true;
            // 
            // columnTargetResource
            // 
            this.columnTargetResource.DataPropertyName = "TargetId";
            this.columnTargetResource.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.columnTargetResource.HeaderText = "PPM Express Resources";
            this.columnTargetResource.MinimumWidth = 6;
            this.columnTargetResource.Name = "columnTargetResource";
            this.columnTargetResource.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnTargetResource.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // lblResourceMapping
            // 
            this.lblResourceMapping.AutoSize = true;
            this.lblResourceMapping.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblResourceMapping.Location = new System.Drawing.Point(2, 0);
            this.lblResourceMapping.Name = "lblResourceMapping";
            this.lblResourceMapping.Size = new System.Drawing.Size(194, 30);
            this.lblResourceMapping.TabIndex = 10;
            this.lblResourceMapping.Text = "Resource Mapping";
            // 
            // tpFieldMapping
            // 
            this.tpFieldMapping.Controls.Add(this.llDelete);
            this.tpFieldMapping.Controls.Add(this.llLoadFieldMappingFromCsv);
            this.tpFieldMapping.Controls.Add(this.llSaveFieldMappingToCsv);
            this.tpFieldMapping.Controls.Add(this.llAdd);
            this.tpFieldMapping.Controls.Add(this.gvFieldMappings);
            this.tpFieldMapping.Controls.Add(this.llReset);
            this.tpFieldMapping.Controls.Add(this.llTaskFieldMappingDescription);
            this.tpFieldMapping.Controls.Add(this.label1);
            this.tpFieldMapping.Location = new System.Drawing.Point(4, 28);
            this.tpFieldMapping.Margin = new System.Windows.Forms.Padding(2);
            this.tpFieldMapping.Name = "tpFieldMapping";
            this.tpFieldMapping.Size = new System.Drawing.Size(752, 445);
            this.tpFieldMapping.TabIndex = 4;
            this.tpFieldMapping.Text = "fieldMapping";
            // 
            // llDelete
            // 
            this.llDelete.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.llDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.llDelete.AutoSize = true;
            this.llDelete.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.llDelete.LinkColor = System.Drawing.SystemColors.ControlText;
            this.llDelete.Location = new System.Drawing.Point(95, 426);
            this.llDelete.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.llDelete.Name = "llDelete";
            this.llDelete.Size = new System.Drawing.Size(100, 19);
            this.llDelete.TabIndex = 34;
            this.llDelete.TabStop = true;
            this.llDelete.Text = "- Remove Field";
            this.toolTipMain.SetToolTip(this.llDelete, "Remove selected field from task field mapping");
            this.llDelete.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            // 
            // llLoadFieldMappingFromCsv
            // 
            this.llLoadFieldMappingFromCsv.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.llLoadFieldMappingFromCsv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.llLoadFieldMappingFromCsv.AutoSize = true;
            this.llLoadFieldMappingFromCsv.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.llLoadFieldMappingFromCsv.LinkColor = System.Drawing.SystemColors.ControlText;
            this.llLoadFieldMappingFromCsv.Location = new System.Drawing.Point(299, 426);
            this.llLoadFieldMappingFromCsv.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.llLoadFieldMappingFromCsv.Name = "llLoadFieldMappingFromCsv";
            this.llLoadFieldMappingFromCsv.Size = new System.Drawing.Size(104, 19);
            this.llLoadFieldMappingFromCsv.TabIndex = 33;
            this.llLoadFieldMappingFromCsv.TabStop = true;
            this.llLoadFieldMappingFromCsv.Text = "Load From CSV";
            this.toolTipMain.SetToolTip(this.llLoadFieldMappingFromCsv, "Load task field mapping from a CSV file");
            this.llLoadFieldMappingFromCsv.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            // 
            // llSaveFieldMappingToCsv
            // 
            this.llSaveFieldMappingToCsv.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.llSaveFieldMappingToCsv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.llSaveFieldMappingToCsv.AutoSize = true;
            this.llSaveFieldMappingToCsv.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.llSaveFieldMappingToCsv.LinkColor = System.Drawing.SystemColors.ControlText;
            this.llSaveFieldMappingToCsv.Location = new System.Drawing.Point(205, 426);
            this.llSaveFieldMappingToCsv.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.llSaveFieldMappingToCsv.Name = "llSaveFieldMappingToCsv";
            this.llSaveFieldMappingToCsv.Size = new System.Drawing.Size(84, 19);
            this.llSaveFieldMappingToCsv.TabIndex = 32;
            this.llSaveFieldMappingToCsv.TabStop = true;
            this.llSaveFieldMappingToCsv.Text = "Save To CSV";
            this.toolTipMain.SetToolTip(this.llSaveFieldMappingToCsv, "Save mapping into a CSV file. Mapping can be edited in the CSV file and then re-used for the current or other mpp files");
            this.llSaveFieldMappingToCsv.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            // 
            // llAdd
            // 
            this.llAdd.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.llAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.llAdd.AutoSize = true;
            this.llAdd.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.llAdd.LinkColor = System.Drawing.SystemColors.ControlText;
            this.llAdd.Location = new System.Drawing.Point(5, 426);
            this.llAdd.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.llAdd.Name = "llAdd";
            this.llAdd.Size = new System.Drawing.Size(80, 19);
            this.llAdd.TabIndex = 31;
            this.llAdd.TabStop = true;
            this.llAdd.Text = "+ Add Field";
            this.toolTipMain.SetToolTip(this.llAdd, "Add a row to the task field mapping");
            this.llAdd.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            // 
            // gvFieldMappings
            // 
            this.gvFieldMappings.AllowUserToAddRows = false;
            this.gvFieldMappings.AllowUserToDeleteRows = false;
            this.gvFieldMappings.AllowUserToResizeRows = false;
            this.gvFieldMappings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gvFieldMappings.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvFieldMappings.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 10F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvFieldMappings.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gvFieldMappings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gvFieldMappings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnSourceField,
            this.columnTargetField});
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Segoe UI", 10F);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvFieldMappings.DefaultCellStyle = dataGridViewCellStyle4;
            this.gvFieldMappings.Location = new System.Drawing.Point(4, 58);
            this.gvFieldMappings.Margin = new System.Windows.Forms.Padding(5);
            this.gvFieldMappings.MultiSelect = false;
            this.gvFieldMappings.Name = "gvFieldMappings";
            this.gvFieldMappings.RowHeadersVisible = false;
            this.gvFieldMappings.RowHeadersWidth = 55;
            this.gvFieldMappings.RowTemplate.Height = 27;
            this.gvFieldMappings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gvFieldMappings.ShowEditingIcon = false;
            this.gvFieldMappings.Size = new System.Drawing.Size(739, 364);
            this.gvFieldMappings.TabIndex = 30;
            // 
            // columnSourceField
            // 
            this.columnSourceField.DataPropertyName = "SourceName";
            this.columnSourceField.HeaderText = "Local Task Fields";
            this.columnSourceField.MinimumWidth = 6;
            this.columnSourceField.Name = "columnSourceField";
            // 
            // columnTargetField
            // 
            this.columnTargetField.DataPropertyName = "TargetKey";
            this.columnTargetField.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.columnTargetField.HeaderText = "PPM Express Task Fields";
            this.columnTargetField.MinimumWidth = 6;
            this.columnTargetField.Name = "columnTargetField";
            this.columnTargetField.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.columnTargetField.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // llReset
            // 
            this.llReset.ActiveLinkColor = System.Drawing.SystemColors.ControlText;
            this.llReset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.llReset.AutoSize = true;
            this.llReset.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.llReset.LinkColor = System.Drawing.SystemColors.ControlText;
            this.llReset.Location = new System.Drawing.Point(705, 426);
            this.llReset.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.llReset.Name = "llReset";
            this.llReset.Size = new System.Drawing.Size(42, 19);
            this.llReset.TabIndex = 29;
            this.llReset.TabStop = true;
            this.llReset.Text = "Reset";
            this.toolTipMain.SetToolTip(this.llReset, "Reset task field mapping to default");
            this.llReset.VisitedLinkColor = System.Drawing.SystemColors.ControlText;
            // 
            // llTaskFieldMappingDescription
            // 
            this.llTaskFieldMappingDescription.AutoSize = true;
            this.llTaskFieldMappingDescription.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.llTaskFieldMappingDescription.LinkArea = new System.Windows.Forms.LinkArea(67, 12);
            this.llTaskFieldMappingDescription.LinkColor = System.Drawing.SystemColors.ControlText;
            this.llTaskFieldMappingDescription.Location = new System.Drawing.Point(5, 30);
            this.llTaskFieldMappingDescription.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.llTaskFieldMappingDescription.Name = "llTaskFieldMappingDescription";
            this.llTaskFieldMappingDescription.Size = new System.Drawing.Size(707, 23);
            this.llTaskFieldMappingDescription.TabIndex = 28;
            this.llTaskFieldMappingDescription.TabStop = true;
            this.llTaskFieldMappingDescription.Text = "Set up additional task field mapping if necessary. Please refer to this article for information about task field mapping";
            this.llTaskFieldMappingDescription.UseCompatibleTextRendering = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(2, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(199, 30);
            this.label1.TabIndex = 27;
            this.label1.Text = "Task Field Mapping";
            // 
            // tpProgress
            // 
            this.tpProgress.Controls.Add(this.txtProgressMessages);
            this.tpProgress.Controls.Add(this.btnCancelPublish);
            this.tpProgress.Controls.Add(this.pbPublish);
            this.tpProgress.Controls.Add(this.lblProgress);
            this.tpProgress.Location = new System.Drawing.Point(4, 28);
            this.tpProgress.Margin = new System.Windows.Forms.Padding(2);
            this.tpProgress.Name = "tpProgress";
            this.tpProgress.Size = new System.Drawing.Size(752, 445);
            this.tpProgress.TabIndex = 2;
            this.tpProgress.Text = "progress";
            // 
            // txtProgressMessages
            // 
            this.txtProgressMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtProgressMessages.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.txtProgressMessages.Location = new System.Drawing.Point(7, 101);
            this.txtProgressMessages.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtProgressMessages.Multiline = true;
            this.txtProgressMessages.Name = "txtProgressMessages";
            this.txtProgressMessages.ReadOnly = true;
            this.txtProgressMessages.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtProgressMessages.Size = new System.Drawing.Size(733, 342);
            this.txtProgressMessages.TabIndex = 14;
            // 
            // btnCancelPublish
            // 
            this.btnCancelPublish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancelPublish.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnCancelPublish.Location = new System.Drawing.Point(620, 53);
            this.btnCancelPublish.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCancelPublish.Name = "btnCancelPublish";
            this.btnCancelPublish.Size = new System.Drawing.Size(120, 32);
            this.btnCancelPublish.TabIndex = 13;
            this.btnCancelPublish.Text = "Cancel";
            this.btnCancelPublish.UseVisualStyleBackColor = true;
            this.btnCancelPublish.Click += new System.EventHandler(this.btnCancelPublish_Click);
            // 
            // pbPublish
            // 
            this.pbPublish.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbPublish.Location = new System.Drawing.Point(7, 53);
            this.pbPublish.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pbPublish.Name = "pbPublish";
            this.pbPublish.Size = new System.Drawing.Size(602, 32);
            this.pbPublish.TabIndex = 12;
            // 
            // lblProgress
            // 
            this.lblProgress.AutoSize = true;
            this.lblProgress.Font = new System.Drawing.Font("Segoe UI", 16.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblProgress.Location = new System.Drawing.Point(5, 2);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(126, 30);
            this.lblProgress.TabIndex = 11;
            this.lblProgress.Text = "Publishing...";
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Font = new System.Drawing.Font("Segoe UI", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnNext.Location = new System.Drawing.Point(636, 507);
            this.btnNext.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(120, 32);
            this.btnNext.TabIndex = 6;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBack.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.btnBack.Location = new System.Drawing.Point(505, 507);
            this.btnBack.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(120, 32);
            this.btnBack.TabIndex = 8;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Visible = false;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // PublishForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.tabWizard);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 398);
            this.Name = "PublishForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Publish";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PublishForm_FormClosing);
            this.Shown += new System.EventHandler(this.PublishForm_Shown);
            this.Controls.SetChildIndex(this.tabWizard, 0);
            this.Controls.SetChildIndex(this.btnNext, 0);
            this.Controls.SetChildIndex(this.btnBack, 0);
            this.tabWizard.ResumeLayout(false);
            this.tpSelectMode.ResumeLayout(false);
            this.tpSelectMode.PerformLayout();
            this.tpSelectProject.ResumeLayout(false);
            this.tpSelectProject.PerformLayout();
            this.tpResourceMapping.ResumeLayout(false);
            this.tpResourceMapping.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvResources)).EndInit();
            this.tpFieldMapping.ResumeLayout(false);
            this.tpFieldMapping.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvFieldMappings)).EndInit();
            this.tpProgress.ResumeLayout(false);
            this.tpProgress.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabWizard;
        private System.Windows.Forms.TabPage tpSelectProject;
        private System.Windows.Forms.TabPage tpResourceMapping;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.ComboBox ddlProjects;
        private System.Windows.Forms.Label lblProject;
        private System.Windows.Forms.Button btnUnlink;
        private System.Windows.Forms.TabPage tpProgress;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Label lblSelectProjectTitle;
        private System.Windows.Forms.Label lblResourceMapping;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Button btnCancelPublish;
        private System.Windows.Forms.ProgressBar pbPublish;
        private System.Windows.Forms.TextBox txtProgressMessages;
        private System.Windows.Forms.LinkLabel llAutoMap;
        private System.Windows.Forms.LinkLabel llCreateResource;
        private System.Windows.Forms.LinkLabel llClear;
        private System.Windows.Forms.DataGridView gvResources;
        private System.Windows.Forms.LinkLabel llLoadResourceMappingFromCsv;
        private System.Windows.Forms.LinkLabel llSaveResourceMappingToCsv;
        private System.Windows.Forms.Label lblSelectProjectPrompt;
        private System.Windows.Forms.Label lblProjectConnectionInfo;
        private System.Windows.Forms.TabPage tpSelectMode;
        private System.Windows.Forms.Label lblPublishModeDescription;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox ddlPublishMode;
        private System.Windows.Forms.TabPage tpFieldMapping;
        private System.Windows.Forms.LinkLabel llDelete;
        private System.Windows.Forms.LinkLabel llLoadFieldMappingFromCsv;
        private System.Windows.Forms.LinkLabel llSaveFieldMappingToCsv;
        private System.Windows.Forms.LinkLabel llAdd;
        private System.Windows.Forms.DataGridView gvFieldMappings;
        private System.Windows.Forms.LinkLabel llReset;
        private System.Windows.Forms.LinkLabel llTaskFieldMappingDescription;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnSourceResource;
        private System.Windows.Forms.DataGridViewComboBoxColumn columnTargetResource;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnSourceField;
        private System.Windows.Forms.DataGridViewComboBoxColumn columnTargetField;
        private System.Windows.Forms.CheckBox chbSetProjectDates;
        private System.Windows.Forms.Label lblSetProjectStartDatesWarning;
        private System.Windows.Forms.ToolTip toolTipMain;
    }
}
