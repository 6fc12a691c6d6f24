/*
 * Classifies source fields by the kind of data they carry; Unknown sits last, so inserting members
 * before it changes its numeric value.
 */
namespace CalreLio.ProjectPublisher.BL.Models
{
    public enum SourceFieldType
    {
        Text,
        TextMultiline,
        Number,
        Flag,
        Date,
        Work,
        Duration,
        Predecessors,
        Assignments,
        FixedType,
        AccrueAt,
        StatusType,
        EarnedValueMethod,
        Unknown,
    }
}
