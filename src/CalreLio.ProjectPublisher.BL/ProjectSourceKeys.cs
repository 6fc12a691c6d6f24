/*
 * Shared string keys for a project's identifier, name and file-type values.
 */
namespace CalreLio.ProjectPublisher.BL
{
	public static class ProjectSourceKeys
	{
		public const string ProjectId = "projectId";

		public const string ProjectName = "fileName";

		public const string MppType = "mppfile";
	}
}
