/*
 * A modal dialog that collects a web address, region, tenant and token, and fills in the first
 * three from an earlier TenantInfo. The token is never filled in. The caller sets Error to explain
 * a failed attempt and shows the dialog. On OK the caller reads Credential, which builds a new
 * ApiCredential from the trimmed text on each read. Connect and Cancel close the dialog through
 * their DialogResult, and Enter and Escape press them.
 */
using System.Drawing;
using System.Windows.Forms;
using CalreLio.ProjectPublisher.API.Client.Models;

namespace CalreLio.ProjectPublisher.AddIn.Forms
{
    /// <summary>
    /// Asks for the PPM Express address and the API token to connect with.
    /// </summary>
    public class ConnectForm : Form
    {
        private readonly TextBox _txtWebUrl = new TextBox { Name = "txtWebUrl", Dock = DockStyle.Fill };
        private readonly TextBox _txtRegion = new TextBox { Name = "txtRegion", Dock = DockStyle.Fill };
        private readonly TextBox _txtTenant = new TextBox { Name = "txtTenant", Dock = DockStyle.Fill };
        /// <summary>
        /// The token is masked with the system password character; the other fields show plain
        /// text.
        /// </summary>
        private readonly TextBox _txtToken = new TextBox { Name = "txtToken", Dock = DockStyle.Fill, UseSystemPasswordChar = true };
        /// <summary>
        /// The error label starts empty and grows with its text, so a long server message can take
        /// several lines.
        /// </summary>
        private readonly Label _lblError = new Label { Name = "lblError", Dock = DockStyle.Fill, ForeColor = Color.Firebrick, AutoSize = true };

        public ConnectForm(TenantInfo tenantInfo)
        {
            Text = "Connect to PPM Express";
            // A fixed border and no minimize or maximize buttons keep the dialog at its 460 by 210
            // client size.
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(460, 210);

            var btnConnect = new Button { Name = "btnConnect", Text = "Connect", DialogResult = DialogResult.OK, Width = 100 };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Width = 100 };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft };
            // With right-to-left flow the first control added sits at the right edge, so Cancel is
            // rightmost and Connect is to its left.
            buttons.Controls.AddRange(new Control[] { btnCancel, btnConnect });

            // The 140-pixel first column holds the labels and the second column takes the rest.
            // Controls fill the cells row by row, so each AddRow call makes one row.
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(10) };
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
            layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(layout, "PPM Express address", _txtWebUrl);
            AddRow(layout, "Region", _txtRegion);
            AddRow(layout, "Tenant", _txtTenant);
            AddRow(layout, "API token", _txtToken);
            // The error label and then the button panel each span both columns, so they get
            // full-width rows below the four inputs.
            layout.Controls.Add(_lblError);
            layout.SetColumnSpan(_lblError, 2);
            layout.Controls.Add(buttons);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);

            AcceptButton = btnConnect;
            CancelButton = btnCancel;

            // A null tenantInfo leaves all three fields empty; the token always starts blank and
            // must be typed again.
            _txtWebUrl.Text = tenantInfo?.WebUrl;
            _txtRegion.Text = tenantInfo?.Region;
            _txtTenant.Text = tenantInfo?.Tenant;
        }

        /// <summary>
        /// The setter only writes the label; setting null or an empty string clears any earlier
        /// message.
        /// </summary>
        public string Error
        {
            set => _lblError.Text = value;
        }

        /// <summary>
        /// Each read makes new objects and leaves User unset. WebUrl loses surrounding spaces and
        /// every trailing slash, so a value ending in "//" loses both.
        /// </summary>
        public ApiCredential Credential => new ApiCredential
        {
            TenantInfo = new TenantInfo
            {
                WebUrl = _txtWebUrl.Text.Trim().TrimEnd('/'),
                Region = _txtRegion.Text.Trim(),
                Tenant = _txtTenant.Text.Trim()
            },
            Token = _txtToken.Text.Trim()
        };

        /// <summary>
        /// The label must go in before the input so it lands in the left cell of the new row.
        /// </summary>
        private static void AddRow(TableLayoutPanel layout, string label, Control input)
        {
            layout.Controls.Add(new Label { Text = label, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft });
            layout.Controls.Add(input);
        }
    }
}
