/*
 * Returns the source text as it is; when the target field has options, it returns only the options
 * named in a comma-separated source value.
 */
using CalreLio.ProjectPublisher.BL.Models;
using System.Linq;

namespace CalreLio.ProjectPublisher.BL.FieldMappingConverters
{
    public class TextFieldMappingConverter : IFieldMappingConverter
    {
        public bool TryConvert(TargetField targetField, SourceFieldValue sourceValue, out object convertedValue)
        {
            var success = false;
            var value = sourceValue.Value.ToString();
            convertedValue = null;

            // Options?.Count > 0 is false for null options as well as for empty ones, so both take
            // the plain-text path.
            if (targetField.Options?.Count > 0)
            {
                var values = value.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => s.Trim())
                    .ToList();
                // Matches are exact and case-sensitive, and they keep the options' order rather
                // than the source's: options A,B,C with the value "C, A" give "A,C".
                var matchingOptions = targetField.Options.Where(s => values.Contains(s)).ToList();

                if (matchingOptions.Count == 0)
                {
                    convertedValue = null;
                }
                else
                {
                    if (!targetField.IsMultichoice)
                    {
                        // Single-choice fields keep just the first matching option.
                        matchingOptions = matchingOptions.Take(1).ToList();
                    }

                    convertedValue = string.Join(",", matchingOptions);
                    success = true;
                }
            }
            else
            {
                convertedValue = value;
                success = true;
            }

            return success;
        }
    }
}
