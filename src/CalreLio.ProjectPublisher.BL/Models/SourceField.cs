/*
 * Describes one entry in the TaskFields catalogue. PropertyName is null for some fields, such as
 * Name, Notes and the Text fields.
 */
namespace CalreLio.ProjectPublisher.BL.Models
{
    public class SourceField
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public SourceFieldType Type { get; set; }

        public string PropertyName { get; set; }
    }
}
