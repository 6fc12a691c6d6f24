/*
 * Converts a source field's value into what a target field takes; true means convertedValue holds
 * the result.
 */
using CalreLio.ProjectPublisher.BL.Models;

namespace CalreLio.ProjectPublisher.BL.FieldMappingConverters
{
	public interface IFieldMappingConverter
	{
		bool TryConvert(TargetField targetField, SourceFieldValue sourceValue, out object convertedValue);
	}
}
