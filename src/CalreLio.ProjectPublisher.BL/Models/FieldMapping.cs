/*
 * Pairs a source task field with a target field key and label. SourceId is an int like
 * SourceField.Id, so it can be looked up in TaskFields.AllById.
 */
namespace CalreLio.ProjectPublisher.BL.Models
{
    public class FieldMapping
    {
        public int SourceId { get; set; }

        public string SourceName { get; set; }

        public string TargetKey { get; set; }

        public string TargetLabel { get; set; }

        public bool IsDefault { get; set; }
    }
}
