/*
 * Supplies per-request authorization and the tenant's base API address from the stored credential.
 * AuthorizeRequest sets a Bearer header from the credential's token. GetApiUrl returns the API
 * address followed by /@ and the tenant, fetching the address through the web app service when the
 * credential has none.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using CalreLio.ProjectPublisher.API.Client.Services.Interfaces;

namespace CalreLio.ProjectPublisher.API.Client.Services;

public class ApiAuthorizationProvider : IAuthorizationProvider
{
    private readonly IWebAppService _webAppService;
    private readonly IApiCredentialService _credentialService;

    public ApiAuthorizationProvider(IWebAppService webAppService, IApiCredentialService credentialService)
    {
        _webAppService = webAppService;
        _credentialService = credentialService;
    }

    public async Task AuthorizeRequest(HttpRequestMessage request, CancellationToken cancellation)
    {
        var credential = await _credentialService.GetCredential(cancellation);
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", credential.Token);
    }

    public async Task<string> GetApiUrl(CancellationToken cancellation)
    {
        var credential = await _credentialService.GetCredential(cancellation);

        // The address is looked up from the web URL joined with the region. Trailing slashes are
        // trimmed so the /@ join below stays single. The result is stored on the credential's
        // TenantInfo, so later calls given the same object skip the lookup. A preset ApiUrl is
        // used untrimmed.
        if (string.IsNullOrEmpty(credential.TenantInfo.ApiUrl))
        {
            credential.TenantInfo.ApiUrl =
                await _webAppService.GetApiUrl(
                    $"{credential.TenantInfo.WebUrl}/{credential.TenantInfo.Region}", cancellation);
            credential.TenantInfo.ApiUrl = credential.TenantInfo.ApiUrl.TrimEnd('/');
        }

        return $"{credential.TenantInfo.ApiUrl}/@{credential.TenantInfo.Tenant}";
    }
}
