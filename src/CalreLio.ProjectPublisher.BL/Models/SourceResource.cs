/*
 * A resource on a source task, with id, name, email and nullable decimal Units.
 */
using System;

namespace CalreLio.ProjectPublisher.BL.Models
{
    public class SourceResource
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public decimal? Units { get; set; }
    }
}
