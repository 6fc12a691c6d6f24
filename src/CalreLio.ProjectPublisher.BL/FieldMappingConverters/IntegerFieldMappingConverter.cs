/*
 * Converts durations, work amounts, numbers and integer strings to int, truncating toward zero
 * instead of rounding.
 */
using System;
using CalreLio.ProjectPublisher.BL.Models;

namespace CalreLio.ProjectPublisher.BL.FieldMappingConverters
{
    public class IntegerFieldMappingConverter : IFieldMappingConverter
    {
        public bool TryConvert(TargetField targetField, SourceFieldValue sourceValue, out object convertedValue)
        {
            var result = false;
            convertedValue = null;

            if (sourceValue.Type == SourceFieldType.Duration)
            {
                // Duration hours are divided by 480 and the fraction dropped: 1000 gives 2, not
                // 2.08.
                convertedValue = (int)((sourceValue.Value is DurationValue c ? c.Hours : (int)sourceValue.Value) / 480.0);
                result = true;
            }
            else if (sourceValue.Type == SourceFieldType.Work)
            {
                // Work must be a boxed double; dividing by 60 and truncating turns 150 into 2.
                convertedValue = (int)((double)sourceValue.Value / 60);
                result = true;
            }
            else if (sourceValue.Value is int i)
            {
                convertedValue = i;
                result = true;
            }
            else if (sourceValue.Value is short s)
            {
                convertedValue = (int)s;
                result = true;
            }
            else if (sourceValue.Value is double d)
            {
                // Casting drops the fraction, so -2.7 becomes -2; an out-of-range decimal throws
                // OverflowException, and an out-of-range double gives an unspecified int.
                convertedValue = (int)d;
                result = true;
            }
            else if (sourceValue.Value is decimal dec)
            {
                convertedValue = (int)dec;
                result = true;
            }
            else if (sourceValue.Value is string intValue
                && int.TryParse(intValue, out int parsedIntValue))
            {
                // Strings must hold a whole number, so "2.5" fails to parse and the method returns
                // false.
                convertedValue = parsedIntValue;
                result = true;
            }

            return result;
        }
    }
}
