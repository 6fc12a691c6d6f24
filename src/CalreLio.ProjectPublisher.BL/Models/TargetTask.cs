/*
 * A target task with id, name and an optional ExternalId.
 */
using System;

namespace CalreLio.ProjectPublisher.BL.Models
{
    public class TargetTask
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public Guid? ExternalId { get; set; }
    }
}
