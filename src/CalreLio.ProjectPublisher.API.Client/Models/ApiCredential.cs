/*
 * Groups the tenant details, the token string and the user record for one login.
 */
namespace CalreLio.ProjectPublisher.API.Client.Models
{
    public class ApiCredential
    {
        public TenantInfo TenantInfo { get; set; }

        public string Token { get; set; }

        public User User { get; set; }
    }
}
