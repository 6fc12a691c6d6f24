/*
 * Source resource details taken from a TargetResourceSourceInfo: a resource id, and an email and
 * display name that may each be null.
 */
using System;

namespace CalreLio.ProjectPublisher.BL.Models
{
    public class TargetResourceLink
    {
        public Guid ResourceId { get; set; }

        public string Email { get; set; }

        public string DisplayName { get; set; }
    }
}
