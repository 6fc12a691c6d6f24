// Stand-in for Microsoft Project: a resource of the plan.
using Microsoft.Office.Interop.MSProject;

namespace MSProjectStandIn
{
    public class PlanResource : Resource
    {
        public string Name { get; set; }

        public int UniqueID { get; set; }

        public string EMailAddress { get; set; }

        public PjResourceTypes Type { get; set; }

        public string Guid { get; set; }
    }
}
