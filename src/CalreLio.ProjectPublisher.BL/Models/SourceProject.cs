/*
 * Project data read from the source together with its saved publish state: the linked target
 * project id, the resource and field mappings, and the last publish mode. Dates and percent
 * complete may be null. The mapping lists are null until assigned, unlike SourceTask's lists.
 */
using System;
using System.Collections.Generic;

namespace CalreLio.ProjectPublisher.BL.Models
{
    public class SourceProject
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? FinishDate { get; set; }

        public double? PercentComplete { get; set; }

        public Guid? ConnectedTargetProjectId { get; set; }

        public List<ResourceMapping> ResourceMappings { get; set; }

        public List<FieldMapping> FieldMappings { get; set; }

        public PublishMode? LastPublishMode { get; set; }
    }
}
