// Stand-in for Microsoft Project, the host's part: opens a plan file, loads the add-in and clicks its Publish button.
using System;
using System.IO;
using CalreLio.ProjectPublisher.AddIn;

namespace MSProjectStandIn
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            var planFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OfficeMove.plan.json");

            System.Windows.Forms.Application.EnableVisualStyles();
            var addIn = new ThisAddIn(new PlanApplication(PlanProject.Load(planFile)));
            addIn.Startup();
            // Unlike Microsoft Project, which waits for a click, this host presses Publish once at
            // startup and exits when it returns.
            addIn.Publish();
        }
    }
}
