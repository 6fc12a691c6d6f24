/*
 * Returns the source value's string form cut to at most 8000 characters and always succeeds; the
 * value must be non-null, because ToString is called on it.
 */
using CalreLio.ProjectPublisher.BL.Extensions;
using CalreLio.ProjectPublisher.BL.Models;

namespace CalreLio.ProjectPublisher.BL.FieldMappingConverters
{
    public class MultilineTextFieldMappingConverter : IFieldMappingConverter
    {
        public bool TryConvert(TargetField targetField, SourceFieldValue sourceValue, out object convertedValue)
        {
            var value = sourceValue.Value.ToString();
            convertedValue = value.TrimLength(8000);
            return true;
        }
    }
}
