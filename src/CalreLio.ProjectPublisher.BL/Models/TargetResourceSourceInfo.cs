/*
 * One source record of a target resource. Link reads its Data map into a TargetResourceLink.
 */
using System;
using System.Collections.Generic;

namespace CalreLio.ProjectPublisher.BL.Models
{
    public class TargetResourceSourceInfo
    {
        public Guid ConnectionId { get; set; }

        public string Type { get; set; }

        public Dictionary<string, string> Data { get; set; }

        public TargetResourceLink Link
        {
            get
            {
                // Null when Data is null, the resource id key is missing, or its value is not a
                // Guid. Link is rebuilt on every read.
                if (Data == null || !Data.TryGetValue(ResourceSourceKeys.ResourceId, out var resourceId) || !Guid.TryParse(resourceId, out var id))
                {
                    return null;
                }

                // A missing email or display name leaves null, since TryGetValue sets its out
                // value to the default when the key is absent.
                Data.TryGetValue(ResourceSourceKeys.Email, out var email);
                Data.TryGetValue(ResourceSourceKeys.DisplayName, out var displayName);

                return new TargetResourceLink { ResourceId = id, Email = email, DisplayName = displayName };
            }
        }
    }
}
