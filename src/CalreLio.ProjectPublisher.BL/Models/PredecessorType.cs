/*
 * Kinds of predecessor link; declaration order fixes their numeric values, FS being 0.
 */
namespace CalreLio.ProjectPublisher.BL.Models
{
	public enum PredecessorType
	{
		FS,
		SF,
		SS,
		FF
	}
}
