/*
 * Takes a DateTime or a parseable date string and marks it as UTC without shifting the clock time,
 * unlike the zone-aware date converter. Other value types, and null, fail.
 */
using CalreLio.ProjectPublisher.BL.Models;
using System;

namespace CalreLio.ProjectPublisher.BL.FieldMappingConverters
{
    public class UniversalDateTimeFieldMappingConverter : IFieldMappingConverter
    {
        public bool TryConvert(TargetField targetField, SourceFieldValue sourceValue, out object convertedValue)
        {
            var result = false;
            convertedValue = null;

            if (sourceValue.Value is DateTime date)
            {
                // SpecifyKind changes only the Kind flag, so 09:00 Local stays 09:00, now labelled
                // Utc.
                convertedValue = DateTime.SpecifyKind(date, DateTimeKind.Utc);
                result = true;
            }
            else if (
                sourceValue.Value is string dateValue
                && DateTime.TryParse(dateValue, out DateTime parsedDateValue)
            )
            {
                convertedValue = DateTime.SpecifyKind(parsedDateValue, DateTimeKind.Utc);
                result = true;
            }

            return result;
        }
    }
}
