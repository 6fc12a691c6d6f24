/*
 * One predecessor link of a source task: the predecessor's Guid and name, an integer Lag, and the
 * link type.
 */
using System;

namespace CalreLio.ProjectPublisher.BL.Models
{
    public class SourcePredecessorTask
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public int Lag { get; set; }

        public PredecessorType Type { get; set; }
    }
}
