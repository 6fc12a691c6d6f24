/*
 * Holds the Microsoft Project application object given at construction and passes it, and its
 * locale id, to code that depends only on IProjectProApplicationService.
 */
using CalreLio.ProjectPublisher.BL.Services;
using Microsoft.Office.Interop.MSProject;

namespace CalreLio.ProjectPublisher.AddIn.Services
{
    public class ProjectProApplicationService : IProjectProApplicationService
    {
        private readonly Application _application;

        public ProjectProApplicationService(Application application)
        {
            _application = application;
        }

        public Application GetCurrentProjectProApplication()
        {
            return _application;
        }

        public int GetLocale()
        {
            // The locale id comes from the running Project application, not from the thread
            // culture.
            return _application.LocaleID();
        }
    }
}
