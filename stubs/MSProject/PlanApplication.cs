// Stand-in for Microsoft Project: the Application object with one open plan.
using System;
using System.Linq;
using Microsoft.Office.Interop.MSProject;

namespace MSProjectStandIn
{
    public class PlanApplication : Application
    {
        private readonly int _localeId;

        public PlanApplication(PlanProject activeProject, int localeId = 1033)
        {
            ActiveProject = activeProject;
            _localeId = localeId;
        }

        public Project ActiveProject { get; set; }

        public string Name { get; set; } = "Microsoft Project";

        /// <summary>
        /// Only task fields resolve in this stub, and any other field type throws, whereas
        /// Microsoft Project also maps resource and project field names.
        /// </summary>
        public PjField FieldNameToFieldConstant(string FieldName, PjFieldType FieldType = PjFieldType.pjTask)
        {
            var aliases = ((PlanProject)ActiveProject).Aliases;
            var name = aliases.Keys.FirstOrDefault(a => string.Equals(a, FieldName, StringComparison.OrdinalIgnoreCase)) is string alias ? aliases[alias] : FieldName;
            var field = PlanFields.IdByName.Keys.FirstOrDefault(f => string.Equals(f, name, StringComparison.OrdinalIgnoreCase));

            if (FieldType != PjFieldType.pjTask || field == null)
            {
                throw new ArgumentException($"The field \"{FieldName}\" does not exist");
            }

            return (PjField)PlanFields.IdByName[field];
        }

        public int LocaleID()
        {
            return _localeId;
        }
    }
}
