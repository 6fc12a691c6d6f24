/*
 * Converts durations, work amounts, numbers and numeric strings to decimals, checking the declared
 * source type before the runtime type.
 */
using System;
using CalreLio.ProjectPublisher.BL.Models;

namespace CalreLio.ProjectPublisher.BL.FieldMappingConverters
{
    public class DecimalFieldMappingConverter : IFieldMappingConverter
    {
        public bool TryConvert(TargetField targetField, SourceFieldValue sourceValue, out object convertedValue)
        {
            var result = false;
            convertedValue = null;

            if (sourceValue.Type == SourceFieldType.Duration)
            {
                // A duration value, either a DurationValue's Hours or a raw int, is divided by 480
                // and rounded to two places: 1200 gives 2.5.
                convertedValue = Math.Round((decimal)((sourceValue.Value is DurationValue c ? c.Hours : (int)sourceValue.Value) / 480.0), 2);
                result = true;
            }
            else if (sourceValue.Type == SourceFieldType.Work)
            {
                // Work values must be boxed doubles; they are divided by 60, so 90 gives 1.5.
                convertedValue = Math.Round((decimal)((double)sourceValue.Value / 60.0), 2);
                result = true;
            }
            else if (sourceValue.Value is int i)
            {
                convertedValue = (decimal)i;
                result = true;
            }
            else if (sourceValue.Value is double d)
            {
                convertedValue = Math.Round((decimal)d, 2);
                result = true;
            }
            else if (sourceValue.Value is decimal dec)
            {
                convertedValue = Math.Round(dec, 2);
                result = true;
            }
            else if (sourceValue.Value is string decValue
                && decimal.TryParse(decValue, out dec))
            {
                // Strings parse with the current culture and are returned without rounding, unlike
                // the double and decimal branches.
                convertedValue = dec;
                result = true;
            }

            return result;
        }
    }
}
