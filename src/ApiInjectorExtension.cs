/*
 * Wires up Google sign-in. It adds the configurator and service as transient services and a memory
 * cache named after the service, which matches the key the service asks for. It also adds the
 * callback controller.
 */
using Microsoft.Extensions.DependencyInjection;
using Jalvavik.Api.Auth.Identity.Abstract;
using Jalvavik.Api.Auth.Identity.Dto;
using Jalvavik.Api.Auth.Identity.OAuth2;
using Jalvavik.Api.Core.Cache;
using Jalvavik.Api.Core.Controllers;
using Jalvavik.Api.Core.Dependency;

namespace Jalvavik.Api.Auth.Identity.GoogleOAuth2;

public static class ApiInjectorExtension
{
    public static IServiceCollection AddApiGoogleOauthAuth<TApiAuthConfigurator, TPermissions>(this IServiceCollection services) 
        where TApiAuthConfigurator : BaseApiAuthConfigurator<TPermissions>, ISupportGoogleOauth2Configurator
        where TPermissions : BaseApiPermissions
    {
        services.AddTransient<ISupportGoogleOauth2Configurator, TApiAuthConfigurator>();
        services.AddTransient<IApiGoogleOAuth2Service, ApiGoogleOAuth2Service>();

        services.AddApiMemoryCacheSupport<string, OAuthAccountMemoryStorage>(memoryCacheOptions =>
        {
            memoryCacheOptions.CacheName = nameof(ApiGoogleOAuth2Service);
            // 10*60 = 600 seconds between InitLogin and the last state poll; after that the
            // callback falls back to the default redirect and the poll reports None.
            memoryCacheOptions.DataExpirationSeconds = 10*60; // 10 minutes to signin
        });

        // add controller
        services.RegisterController<ApiAuthController>();

        return services;
    }
}
