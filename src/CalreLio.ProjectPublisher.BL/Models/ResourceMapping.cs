/*
 * Links a source resource, by id, name and email, to a target resource. TargetId is nullable, and
 * the value Consts.ResourceToCreateId marks a resource to create on publish.
 */
using System;

namespace CalreLio.ProjectPublisher.BL.Models
{
    public class ResourceMapping
    {
        public Guid SourceId { get; set; }

        public string SourceName { get; set; }

        public string SourceEmail { get; set; }

        public Guid? TargetId { get; set; }

        public string TargetName { get; set; }

        public string TargetEmail { get; set; }
    }
}
