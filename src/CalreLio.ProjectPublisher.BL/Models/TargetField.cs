/*
 * A target task field that source fields can map to, identified by Key. Options, IsMultichoice and
 * the nullable MinValue, MaxValue and Step describe what values it allows.
 * TaskFields.TargetBaselineFields fills only Key, Label and Type.
 */
using System.Collections.Generic;

namespace CalreLio.ProjectPublisher.BL.Models
{
    public class TargetField
    {
        public string Key { get; set; }

        public string Label { get; set; }

        public TargetFieldType Type { get; set; }

        public bool IsMultichoice { get; set; }

        public List<string> Options { get; set; }

        public int? MinValue { get; set; }

        public int? MaxValue { get; set; }

        public int? Step { get; set; }
    }
}
