/*
 * A value read for one source field, with the field's id, name and type. Value is boxed as object,
 * so readers cast it according to Type.
 */
namespace CalreLio.ProjectPublisher.BL.Models
{
    public class SourceFieldValue
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public SourceFieldType Type { get; set; }

        public object Value { get; set; }
    }
}
