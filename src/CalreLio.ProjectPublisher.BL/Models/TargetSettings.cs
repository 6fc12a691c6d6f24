/*
 * Settings that apply to the whole target; holds only the time zone text.
 */
namespace CalreLio.ProjectPublisher.BL.Models
{
    public class TargetSettings
    {
        public string Timezone { get; set; }
    }
}
