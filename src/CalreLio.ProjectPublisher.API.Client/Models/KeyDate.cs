/*
 * A key date model whose values, including Name, come from its attributes.
 */
namespace CalreLio.ProjectPublisher.API.Client.Models
{
    public class KeyDate : BaseAttributesModel
    {
    }
}
