/*
 * Registers a named HttpClient whose primary handler is the retry handler, along with the API
 * service classes, all as transient. The client's overall Timeout is sized to cover every retry
 * wait plus six ten-second attempts. This is needed because HttpClient's Timeout spans the whole
 * handler pipeline, retries included.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using CalreLio.ProjectPublisher.API.Client.Exceptions;
using CalreLio.ProjectPublisher.API.Client.Services;
using CalreLio.ProjectPublisher.API.Client.Services.Interfaces;

namespace CalreLio.ProjectPublisher.API.Client;

public static class DependencyExtensions
{
    /// <summary>
    /// Extends the concrete ServiceCollection rather than IServiceCollection, so it can only be
    /// called on that type.
    /// </summary>
    public static void RegisterApiClient(this ServiceCollection services)
    {
        // The primary handler is taken from the container when a client is created, so the
        // RetryHttpMessageHandler registration below must exist then and a plain non-generic
        // ILogger must be resolvable for its constructor; the order of these registration calls
        // does not matter.
        services.AddHttpClient(Consts.HttpClientName)
            .ConfigurePrimaryHttpMessageHandler(provider => provider.GetService<RetryHttpMessageHandler>())
            .ConfigureHttpClientTimeout();

        services.AddTransient<RetryHttpMessageHandler>();
        services.AddTransient<IUserService, UserService>();
        services.AddTransient<IProjectService, ProjectService>();
        services.AddTransient<IResourceService, ResourceService>();
        services.AddTransient<ITaskService, TaskService>();
        services.AddTransient<IKeyDateService, KeyDateService>();
        services.AddTransient<IFieldService, FieldService>();
        services.AddTransient<IRequestService, RequestService>();
        services.AddTransient<ISettingsService, SettingsService>();
    }

    public static IHttpClientBuilder ConfigureHttpClientTimeout(this IHttpClientBuilder builder)
    {
        return builder.ConfigureHttpClient(
            (serviceProvider, httpClient) =>
            {
                var retriesCount = 6;
                // With delay d and ratio r this is the geometric sum d+dr+…+dr⁵ of the retry
                // waits, plus 6×10 = 60 seconds of attempt time. The handler waits after at most
                // five attempts, so one delay term is spare. A ratio of exactly 1 would divide
                // zero by zero and give NaN.
                var currentTimeout =
                    RetryHttpMessageSettings.RetryDelaySeconds * (1 - Math.Pow(RetryHttpMessageSettings.RetryCommonRatio, retriesCount)) /
                    (1 - RetryHttpMessageSettings.RetryCommonRatio) +
                    retriesCount * RetryHttpMessageHandler.Timeout.TotalSeconds;

                httpClient.Timeout = TimeSpan.FromSeconds(currentTimeout);
            }
        );
    }
}
