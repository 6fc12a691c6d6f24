/*
 * Converts a Work value or a duration text to a decimal rounded to two places; other source types
 * fail.
 */
using CalreLio.ProjectPublisher.BL.Helpers;
using CalreLio.ProjectPublisher.BL.Models;
using System;

namespace CalreLio.ProjectPublisher.BL.FieldMappingConverters
{
    public class WorkFieldMappingConverter : IFieldMappingConverter
    {
        public bool TryConvert(TargetField targetField, SourceFieldValue sourceValue, out object convertedValue)
        {
            var result = false;
            convertedValue = null;

            if (sourceValue.Type == SourceFieldType.Work)
            {
                // Work values must be boxed doubles and are divided by 60: 125 gives 2.08.
                convertedValue = Math.Round((decimal)((double)sourceValue.Value / 60), 2);
                result = true;
            }
            else if (sourceValue.Type == SourceFieldType.Text
                && DataUtils.DurationStringToTimeSpan(sourceValue.Value.ToString().Trim().ToLower(), out TimeSpan ts))
            {
                // Unlike the duration converter, text spans keep their full total hours: 12 hours
                // gives 12, not 1.5.
                convertedValue = Math.Round((decimal)ts.TotalHours, 2);
                result = true;
            }

            return result;
        }
    }
}
