/*
 * A target resource with id, name, email, and source infos whose Link property reads a linked
 * source resource.
 */
using System;
using System.Collections.Generic;

namespace CalreLio.ProjectPublisher.BL.Models
{
    public class TargetResource
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public List<TargetResourceSourceInfo> SourceInfos { get; set; }
    }
}
