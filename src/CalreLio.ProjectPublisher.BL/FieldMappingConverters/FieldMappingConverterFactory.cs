/*
 * Builds one instance of each field converter up front and hands out the one that matches a target
 * field's type, so every call for the same type returns the same shared object. The date converter
 * is bound to the time zone given at construction, and the assignments converter to the source
 * project's resource mappings, so a different zone or project needs a new factory. The returned
 * converter's TryConvert then does the per-value work.
 */
using CalreLio.ProjectPublisher.BL.Models;

namespace CalreLio.ProjectPublisher.BL.FieldMappingConverters
{
    public class FieldMappingConverterFactory
    {
        private readonly GenericFieldMappingConverter _genericConverter;
        private readonly DateFieldMappingConverter _dateFieldConverter;
        private readonly UniversalDateTimeFieldMappingConverter _universalDateTimeFieldConverter;
        private readonly IntegerFieldMappingConverter _integerFieldConverter;
        private readonly DecimalFieldMappingConverter _decimalFieldConverter;
        private readonly DurationFieldMappingConverter _durationFieldConverter;
        private readonly WorkFieldMappingConverter _workFieldConverter;
        private readonly AssignmentsFieldMappingConverter _assignmentsFieldConverter;
        private readonly TextFieldMappingConverter _textFieldConverter;
        private readonly TagsFieldMappingConverter _tagsFieldConverter;
        private readonly MultilineTextFieldMappingConverter _multilineTextFieldConverter;

        /// <summary>
        /// sourceProject must be non-null, since its ResourceMappings is read here; that list is
        /// stored by reference, so later changes to it are seen by the assignments converter.
        /// </summary>
        public FieldMappingConverterFactory(SourceProject sourceProject, string timeZoneId)
        {
            _genericConverter = new GenericFieldMappingConverter();
            _dateFieldConverter = new DateFieldMappingConverter(timeZoneId);
            _universalDateTimeFieldConverter = new UniversalDateTimeFieldMappingConverter();
            _integerFieldConverter = new IntegerFieldMappingConverter();
            _decimalFieldConverter = new DecimalFieldMappingConverter();
            _durationFieldConverter = new DurationFieldMappingConverter();
            _workFieldConverter = new WorkFieldMappingConverter();
            _assignmentsFieldConverter = new AssignmentsFieldMappingConverter(sourceProject.ResourceMappings);
            _textFieldConverter = new TextFieldMappingConverter();
            _tagsFieldConverter = new TagsFieldMappingConverter();
            _multilineTextFieldConverter = new MultilineTextFieldMappingConverter();
        }

        public IFieldMappingConverter GetConverter(TargetField targetField)
        {
            // Only TargetField.Type picks the converter; options and multichoice are left for the
            // converter itself to handle.
            switch (targetField.Type)
            {
                // Date and DateTime targets share the zone-aware converter, which shifts values to
                // UTC, while UniversalDateTime only relabels values as UTC.
                case TargetFieldType.Date:
                case TargetFieldType.DateTime:
                    return _dateFieldConverter;
                case TargetFieldType.UniversalDateTime:
                    return _universalDateTimeFieldConverter;
                case TargetFieldType.Integer:
                    return _integerFieldConverter;
                case TargetFieldType.Decimal:
                    return _decimalFieldConverter;
                case TargetFieldType.Duration:
                    return _durationFieldConverter;
                case TargetFieldType.Work:
                    return _workFieldConverter;
                case TargetFieldType.Assignments:
                    return _assignmentsFieldConverter;
                case TargetFieldType.Tags:
                    return _tagsFieldConverter;
                case TargetFieldType.Text:
                    return _textFieldConverter;
                case TargetFieldType.TextMultiline:
                    return _multilineTextFieldConverter;
                // Any type not listed gets the pass-through converter, which returns the source
                // value unchanged and always succeeds.
                default:
                    return _genericConverter;
            }
        }
    }
}
