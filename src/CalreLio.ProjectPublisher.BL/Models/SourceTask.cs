/*
 * One source task with a Guid and an integer UniqueId, its parent's Guid, flags, a target task
 * type, resources, predecessors and field values. Resources and FieldValues start as empty lists,
 * so callers can add to them without null checks. PredecessorTasks stays null until set.
 */
using System;
using System.Collections.Generic;
using CalreLio.ProjectPublisher.API.Client.Models.Mutations;

namespace CalreLio.ProjectPublisher.BL.Models
{
    public class SourceTask
    {
        public Guid Id { get; set; }

        public int UniqueId { get; set; }

        public string Name { get; set; }

        public Guid? ParentId { get; set; }

        public bool IsActive { get; set; }

        public bool IsSummary { get; set; }

        public TargetTaskType TaskType { get; set; }

        public bool? EffortDriven { get; set; }

        public List<SourceResource> Resources { get; set; } = new List<SourceResource>();

        public List<SourcePredecessorTask> PredecessorTasks { get; set; }

        public List<SourceFieldValue> FieldValues { get; set; } = new List<SourceFieldValue>();
    }
}
