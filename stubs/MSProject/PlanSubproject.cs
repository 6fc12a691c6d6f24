// Stand-in for Microsoft Project: a project inserted into the plan.
using Microsoft.Office.Interop.MSProject;

namespace MSProjectStandIn
{
    public class PlanSubproject : Subproject
    {
        public PlanSubproject(string path, Project sourceProject)
        {
            Path = path;
            SourceProject = sourceProject;
        }

        public string Path { get; set; }

        public Project SourceProject { get; }
    }
}
