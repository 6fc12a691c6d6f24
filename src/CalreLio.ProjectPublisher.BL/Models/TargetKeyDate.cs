/*
 * A key date of a target project, with its id, name and the TargetResource entries assigned to it.
 */
using System;
using System.Collections.Generic;

namespace CalreLio.ProjectPublisher.BL.Models
{
    public class TargetKeyDate
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public List<TargetResource> AssignedTo { get; set; }
    }
}
