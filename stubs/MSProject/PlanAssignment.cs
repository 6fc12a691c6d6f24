// Stand-in for Microsoft Project: a resource assigned to a task, with its units (1 = 100%).
using Microsoft.Office.Interop.MSProject;

namespace MSProjectStandIn
{
    public class PlanAssignment : Assignment
    {
        public PlanAssignment(Resource resource, double units)
        {
            Resource = resource;
            Units = units;
        }

        public Resource Resource { get; }

        public dynamic Units { get; }
    }
}
