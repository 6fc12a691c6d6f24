/*
 * Maps source resources to target assignments through the resource mappings held since
 * construction, carrying each resource's units across.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;
using CalreLio.ProjectPublisher.BL.Models;

namespace CalreLio.ProjectPublisher.BL.FieldMappingConverters
{
    public class AssignmentsFieldMappingConverter : IFieldMappingConverter
    {
        private readonly List<ResourceMapping> _resourceMappings;

        public AssignmentsFieldMappingConverter(List<ResourceMapping> resourceMappings)
        {
            _resourceMappings = resourceMappings;
        }

        public bool TryConvert(TargetField targetField, SourceFieldValue sourceValue, out object convertedValue)
        {
            // The value must be a List<SourceResource>, or the cast throws. Each resource takes
            // the first mapping whose SourceId equals its Id. Failing that, if it has an email, it
            // takes the first whose SourceEmail matches ignoring case, and otherwise the first
            // whose SourceName matches ignoring case. Resources with no mapping, or whose TargetId
            // is null or Guid.Empty, are dropped.
            var mappedResources = ((List<SourceResource>) sourceValue.Value).Select(resource => new
                {
                    Source = resource,
                    Mapping = _resourceMappings.FirstOrDefault(mapping => mapping.SourceId == resource.Id)
                        ?? (!string.IsNullOrEmpty(resource.Email) ? _resourceMappings.FirstOrDefault(mapping => string.Equals(mapping.SourceEmail, resource.Email, StringComparison.OrdinalIgnoreCase)) : null)
                        ?? _resourceMappings.FirstOrDefault(mapping => string.Equals(mapping.SourceName, resource.Name, StringComparison.OrdinalIgnoreCase))
                }).Where(s => s.Mapping != null && s.Mapping.TargetId.HasValue && s.Mapping.TargetId.Value != Guid.Empty).ToList();

            var assignments = mappedResources.Select(s => new AssignmentCreationInformation
            {
                Id = s.Mapping.TargetId.Value,
                Units = s.Source.Units
            }).ToList();

            // No surviving resources gives null rather than an empty list, and still counts as
            // success.
            convertedValue = assignments.Count == 0 ? null : assignments;
            return true;
        }
    }
}
