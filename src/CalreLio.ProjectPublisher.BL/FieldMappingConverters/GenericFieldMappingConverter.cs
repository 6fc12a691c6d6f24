/*
 * Passes the source value through unchanged, null included, and always reports success; the
 * factory falls back to it for unlisted target types.
 */
using CalreLio.ProjectPublisher.BL.Models;

namespace CalreLio.ProjectPublisher.BL.FieldMappingConverters
{
    public class GenericFieldMappingConverter : IFieldMappingConverter
    {
        public bool TryConvert(TargetField targetField, SourceFieldValue sourceValue, out object convertedValue)
        {
            convertedValue = sourceValue.Value;
            return true;
        }
    }
}
