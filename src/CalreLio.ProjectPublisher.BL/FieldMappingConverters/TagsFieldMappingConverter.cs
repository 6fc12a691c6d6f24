/*
 * Wraps the source value's string form, prefixed with '#', in a one-element array: 5 becomes
 * ["#5"], and null gives ["#"].
 */
using CalreLio.ProjectPublisher.BL.Models;

namespace CalreLio.ProjectPublisher.BL.FieldMappingConverters
{
    public class TagsFieldMappingConverter : IFieldMappingConverter
    {
        public bool TryConvert(TargetField targetField, SourceFieldValue sourceValue, out object convertedValue)
        {
            convertedValue = new[] { string.Format("#{0}", sourceValue.Value) };
            return true;
        }
    }
}
