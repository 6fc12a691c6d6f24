/*
 * A bordered loading panel with a marquee bar whose Cancel button calls Cancel on the
 * LoadingFormContext given through SetLoadingContext and then hides the panel; embedded mode hides
 * the caption and border.
 */
using System;
using System.Windows.Forms;
using static CalreLio.ProjectPublisher.AddIn.Forms.LoadingForm;

namespace CalreLio.ProjectPublisher.AddIn.Controls
{
    public partial class LoadingProgressControl : UserControl
    {
        private LoadingFormContext _context;

        public LoadingProgressControl()
        {
            InitializeComponent();
        }

        public void SetLoadingContext(LoadingFormContext context)
        {
            _context = context;
        }

        public void SetEmbeddedMode(bool embedded)
        {
            lblProcessing.Visible = !embedded;
            BorderStyle = embedded ?  BorderStyle.None : BorderStyle.FixedSingle;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Before SetLoadingContext runs, the click only hides the control.
            _context?.Cancel();
            Visible = false;
        }
    }
}
