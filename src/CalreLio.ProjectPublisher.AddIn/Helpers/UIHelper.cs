/*
 * Makes sure the add-in has a working connection, and opens project pages in a browser.
 * EnsureConnection tests the stored credential with CheckConnection. If the test fails, it shows
 * ConnectForm with the last error until a credential passes or the user cancels. Only a typed
 * credential that passes is saved. CheckConnection puts the current user on the credential on
 * success and turns any failure other than cancellation into a message. OpenProject builds a page
 * address from the stored tenant details and hands it to OpenUrl.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CalreLio.ProjectPublisher.AddIn.Forms;
using CalreLio.ProjectPublisher.API.Client.Exceptions;
using CalreLio.ProjectPublisher.API.Client.Models;
using CalreLio.ProjectPublisher.API.Client.Services;
using CalreLio.ProjectPublisher.BL.Services;
using Microsoft.Extensions.Logging;
using Task = System.Threading.Tasks.Task;

namespace CalreLio.ProjectPublisher.AddIn.Helpers
{
    public class UIHelper
    {
        private readonly ILogger _logger;
        private readonly ICredentialService _credentialService;
        private readonly IUserService _userService;

        public UIHelper(ILogger logger, ICredentialService credentialService, IUserService userService)
        {
            _logger = logger;
            _credentialService = credentialService;
            _userService = userService;
        }

        /// <summary>
        /// Returns the stored credential once PPM Express accepts it; otherwise asks for one. Null when the user cancels.
        /// </summary>
        public async Task<ApiCredential> EnsureConnection(CancellationToken cancellation)
        {
            // Null when nothing is stored, which skips the check and goes straight to the dialog
            // with empty fields and no error.
            var credential = await _credentialService.GetCredential(cancellation);
            string error = null;

            if (credential != null)
            {
                // A stored credential that fails falls through to the loop, and its tenant details
                // and error fill the form.
                error = await CheckConnection(credential, cancellation);
                if (error == null)
                {
                    return credential;
                }
            }

            // Each failed attempt reopens the form with the values just typed (except the token)
            // and the new error.
            while (true)
            {
                using (var connectForm = new ConnectForm(credential?.TenantInfo) { Error = error })
                {
                    // Any result other than OK, including closing the window, returns null and
                    // saves nothing.
                    if (connectForm.ShowDialog() != DialogResult.OK)
                    {
                        return null;
                    }

                    credential = connectForm.Credential;
                }

                // Me takes no credential, so the one to test is made current first; a rejected one
                // stays current until the next attempt replaces it.
                _credentialService.SetCredential(credential);
                error = await CheckConnection(credential, cancellation);

                if (error == null)
                {
                    // Only a credential that has passed the check is saved.
                    await _credentialService.Save(credential, cancellation);
                    return credential;
                }
            }
        }

        public async Task OpenProject(Guid projectId, CancellationToken cancellation)
        {
            // TenantInfo is read without a null check, so call this only once a credential is
            // stored, for example after EnsureConnection succeeds.
            var tenantInfo = (await _credentialService.GetCredential(cancellation)).TenantInfo;

            // For WebUrl W, Region "eu" and Tenant "t1" this opens "W/eu/@t1/projects/" followed
            // by the Guid in its default hyphenated form.
            OpenUrl($"{tenantInfo.WebUrl}/{tenantInfo.Region}/@{tenantInfo.Tenant}/projects/{projectId}");
        }

        public static void OpenUrl(string url)
        {
            // On Unix the address is handed to xdg-open; on other platforms it is passed to
            // Process.Start as the thing to start.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                Process.Start("xdg-open", url);
            }
            else
            {
                Process.Start(url);
            }
        }

        /// <summary>
        /// Returns null when the server accepts the credential, otherwise a message ready for
        /// ConnectForm.Error.
        /// </summary>
        private async Task<string> CheckConnection(ApiCredential credential, CancellationToken cancellation)
        {
            try
            {
                credential.User = await _userService.Me(cancellation);
                return null;
            }
            catch (Exception ex) when (!(ex is OperationCanceledException))
            {
                // Cancellation is not caught, so it reaches EnsureConnection's caller instead of
                // reopening the form.
                _logger.LogWarning(ex, "Unable to connect to PPM Express tenant {tenant}", credential.TenantInfo?.Tenant);
                // An ApiException's own message comes first; if the exception is not an
                // ApiException or GetMessage gives null, ex.Message is used.
                return "Unable to connect to PPM Express: " + ((ex as ApiException)?.GetMessage() ?? ex.Message);
            }
        }
    }
}
