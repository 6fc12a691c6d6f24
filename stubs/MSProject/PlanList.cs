// Stand-in for Microsoft Project: the Resources, Subprojects and Assignments collections.
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.MSProject;

namespace MSProjectStandIn
{
    /// <summary>
    /// Only enumeration works here, unlike Project's collections, which also index and count.
    /// </summary>
    public class PlanList<T> : Resources, Subprojects, Assignments
    {
        private readonly List<T> _items;

        public PlanList(IEnumerable<T> items)
        {
            _items = new List<T>(items);
        }

        public IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }
}
