// Stand-in for Microsoft Project: the Tasks collection, blank rows included as null.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.MSProject;

namespace MSProjectStandIn
{
    public class PlanTasks : Tasks
    {
        private readonly List<PlanTask> _tasks;

        public PlanTasks(IEnumerable<PlanTask> tasks)
        {
            _tasks = tasks.ToList();
        }

        public int Count => _tasks.Count;

        public Task this[object Index] => Index is string name ? _tasks.First(t => t?.Name == name) : _tasks[(int)Index - 1];

        public IEnumerator GetEnumerator()
        {
            return _tasks.GetEnumerator();
        }
    }
}
