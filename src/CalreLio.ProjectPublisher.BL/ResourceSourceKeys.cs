/*
 * Constant string keys for a resource's identifier, email address and display name.
 */
namespace CalreLio.ProjectPublisher.BL
{
	public static class ResourceSourceKeys
	{
		public const string ResourceId = "resourceId";

		public const string Email = "email";

		public const string DisplayName = "displayName";
	}
}
