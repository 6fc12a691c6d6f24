/*
 * Reports a status message; the progress value is optional and defaults to null.
 */
namespace CalreLio.ProjectPublisher.BL.Services
{
	public interface IProgressService
	{
        void SetProgress(string message, int? progress = null);
	}
}
