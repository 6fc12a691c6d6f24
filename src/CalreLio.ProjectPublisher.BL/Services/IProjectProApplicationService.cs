/*
 * Supplies the current Microsoft Project interop Application and an integer locale.
 */
using Microsoft.Office.Interop.MSProject;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public interface IProjectProApplicationService
    {
        Application GetCurrentProjectProApplication();
        int GetLocale();
    }
}
