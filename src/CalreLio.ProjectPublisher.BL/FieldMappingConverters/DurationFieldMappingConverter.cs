using System;
using CalreLio.ProjectPublisher.BL.Helpers;
using CalreLio.ProjectPublisher.BL.Models;

namespace CalreLio.ProjectPublisher.BL.FieldMappingConverters
{
    /// <summary>
    /// Produces day counts: numeric durations are divided by 480, and parsed text hours are divided
    /// by 8.
    /// </summary>
    public class DurationFieldMappingConverter : IFieldMappingConverter
    {
        public bool TryConvert(TargetField targetField, SourceFieldValue sourceValue, out object convertedValue)
        {
            var result = false;
            convertedValue = null;

            if (sourceValue.Type == SourceFieldType.Duration)
            {
                // e.g. 960 gives 2.00, and 1000 gives 2.08.
                var hours = sourceValue.Value is DurationValue c ? c.Hours : (int)sourceValue.Value;
                convertedValue = Math.Round((decimal)(hours / 480.0), 2);
                result = true;
            }
            else if (sourceValue.Type == SourceFieldType.Text
                && DataUtils.DurationStringToTimeSpan(sourceValue.Value.ToString().Trim().ToLower(), out TimeSpan ts))
            {
                convertedValue = Math.Round((decimal)(ts.TotalHours / 8), 2);
                result = true;
            }

            return result;
        }
    }
}
