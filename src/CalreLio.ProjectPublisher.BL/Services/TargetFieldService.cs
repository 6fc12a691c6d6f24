/*
 * Turns the fields reported by the API field service into target fields and adds a fixed set of
 * baseline fields. GetAll fetches every field and passes each through ToTargetField. ToTargetField
 * resolves a type first from a static key table, then from the API type name, and only then copies
 * type-specific settings. Fields with no resolvable type are dropped, and the rest are merged with
 * TaskFields.TargetBaselineFields.
 */
using CalreLio.ProjectPublisher.API.Client.Services;
using CalreLio.ProjectPublisher.BL.Models;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System;

namespace CalreLio.ProjectPublisher.BL.Services
{
    public class TargetFieldService : ITargetFieldService
    {
        private readonly IFieldService _fieldService;
        public TargetFieldService(IFieldService fieldService)
        {
            _fieldService = fieldService;
        }

        /// <summary>
        /// Union both concatenates and removes duplicates under TargetField's default equality, so
        /// fetched fields come first and a baseline field equal to one of them appears once.
        /// </summary>
        public async Task<List<TargetField>> GetAll(CancellationToken cancellation)
        {
            return (await _fieldService.GetAll(cancellation))
                .Select(ToTargetField)
                .Where(s => s is not null)
                .Union(TaskFields.TargetBaselineFields)
                .ToList()!;// compiler doesn't reflect TargetField? in where clause
        }

        private TargetField? ToTargetField(API.Client.Models.Field field)
        {
            var fieldType = GetTargetFieldType(field);
            if (fieldType is null)
            {
                return null;
            }
            var result = new TargetField()
            {
                Key = field.Key,
                Label = field.Label,
                Type = fieldType.Value,
                IsMultichoice = field.IsMultichoice
            };
            // Only text and integer settings add detail; any other settings type leaves the field
            // as built above.
            switch (field.Settings)
            {
                case API.Client.Models.TextFieldSettings textFieldSetting:
                    // Options are assigned only when at least one exists, so an empty source list
                    // leaves Options at its default.
                    if (textFieldSetting.Options?.Count > 0)
                    {
                        result.Options = textFieldSetting.Options.Select(s => s.Name).ToList();
                    }
                    // A multiline flag overrides whatever type GetTargetFieldType resolved.
                    if (textFieldSetting.IsMultiline is true)
                    {
                        result.Type = TargetFieldType.TextMultiline;
                    }
                    break;
                case API.Client.Models.IntegerFieldSettings intSetting:
                    result.MinValue = intSetting.MinValue;
                    result.MaxValue = intSetting.MaxValue;
                    result.Step = intSetting.Step;
                    // Integer options are exposed as their keys turned into strings; with no
                    // options the list stays null.
                    result.Options = intSetting.Options?.Select(s => s.Key.ToString()).ToList();
                    break;
            }
            return result;
        }

        /// <summary>
        /// Keys matched here win over the field's reported type, e.g. key "Effort" maps to Work
        /// whatever its Type string says. The lookup is case-sensitive because no comparer is
        /// given.
        /// </summary>
        private static readonly Dictionary<string, TargetFieldType> _oobFieldCustomTypes = new()
        {
            { "Duration", TargetFieldType.Duration },
            { "Effort", TargetFieldType.Work },
            { "CompletedWork", TargetFieldType.Work },
            { "RemainingWork", TargetFieldType.Work },
            { "OriginalEstimate", TargetFieldType.Work },
            { "Type", TargetFieldType.Type },
            { "Description", TargetFieldType.TextMultiline },
            { "AssignedTo", TargetFieldType.Assignments },
            { "Tags", TargetFieldType.Tags }
        };

        private static TargetFieldType? GetTargetFieldType(API.Client.Models.Field field)
        {
            if (_oobFieldCustomTypes.TryGetValue(field.Key, out var type))
            {
                return type;
            }
            // As a fallback, the API type name must match a TargetFieldType member name exactly. A
            // field matching neither yields null, and GetAll omits it.
            if (Enum.TryParse<TargetFieldType>(field.Type, out type))
            {
                return type;
            }
            return null;
        }
    }
}
