/*
 * Classifies target fields by the kind of data they accept, from text and numbers through people,
 * links, tags and images to three date variants.
 */
using System;

namespace CalreLio.ProjectPublisher.BL.Models
{
    public enum TargetFieldType
    {
        Text,
        Date,
        Integer,
        Decimal,
        Group,
        Flag,
        Predecessor,
        Resource,
        User,
        Hyperlink,
        Duration,
        Work,
        Type,
        TextMultiline,
        Assignments,
        Tags,
        DateTime,
        UniversalDateTime,
        Choice,
        Calendar,
        Image,
    }
}
