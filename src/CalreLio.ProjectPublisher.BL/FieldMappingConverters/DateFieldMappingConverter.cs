/*
 * Converts a DateTime, or a parseable date string, read as wall-clock time in the configured zone,
 * to UTC; other values fail.
 */
using CalreLio.ProjectPublisher.BL.Extensions;
using CalreLio.ProjectPublisher.BL.Models;
using System;

namespace CalreLio.ProjectPublisher.BL.FieldMappingConverters
{
    public class DateFieldMappingConverter : IFieldMappingConverter
    {
        private readonly string _timeZoneId;

        public DateFieldMappingConverter(string timeZoneId)
        {
            _timeZoneId = timeZoneId;
        }

        public bool TryConvert(TargetField targetField, SourceFieldValue sourceValue, out object convertedValue)
        {
            var result = false;
            convertedValue = null;

            // A null value matches neither pattern, so it returns false.
            if (sourceValue.Value is DateTime date)
            {
                convertedValue = date.ToUtc(_timeZoneId);
                result = true;
            }
            else if (
                sourceValue.Value is string dateValue
                && DateTime.TryParse(dateValue, out DateTime parsedDateValue)
            )
            {
                // TryParse follows the current culture's date order, and an unparseable string
                // falls through to a false result.
                convertedValue = parsedDateValue.ToUtc(_timeZoneId);
                result = true;
            }

            return result;
        }
    }
}
