/*
 * One source record of a target project: a connection id, a type string, and a string map that
 * TargetProject reads by ProjectSourceKeys when Type matches MppType.
 */
using System;
using System.Collections.Generic;

namespace CalreLio.ProjectPublisher.BL.Models
{
    public class TargetProjectSourceInfo
    {
        public Guid ConnectionId { get; set; }

        public string Type { get; set; }

        public Dictionary<string, string> Data { get; set; }
    }
}
