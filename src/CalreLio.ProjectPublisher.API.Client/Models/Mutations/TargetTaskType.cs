/*
 * Enum of two task target kinds, Flexible and FixedUnits, with the default values 0 and 1.
 */
namespace CalreLio.ProjectPublisher.API.Client.Models.Mutations
{
    public enum TargetTaskType
    {
        Flexible,
        FixedUnits
    }
}
