/*
 * Reads the example host's Google OAuth2 settings from configuration: the GoogleOAuth2 section,
 * the ApiBaseUrl value and the front-end callback URL.
 */
using Jalvavik.Api.Auth.Identity.Abstract;
using Jalvavik.Api.Auth.Identity.GoogleOAuth2;
using Jalvavik.Core.Extensions;

namespace Jalvavik.Api.Example;

public sealed class ExampleAuthConfigurator : BaseApiAuthConfigurator<ExamplePermissions>, ISupportGoogleOauth2Configurator
{
    private readonly IConfiguration _configuration;

    public ExampleAuthConfigurator(IConfiguration configuration)
    {
        _configuration = configuration;
    }

    public GoogleOauth2Configs GetGoogleOAuth2Configs()
    {
        return _configuration.GetSection("GoogleOAuth2").Get<GoogleOauth2Configs>()!;
    }

    public string GetGoogleOauth2AuthApiBaseUrl()
    {
        return _configuration["ApiBaseUrl"]!;
    }

    public string GetGoogleOauth2FrontEndRedirectUrl(string? origin)
    {
        var frontEndUrl = origin.IsValidStr() ? origin : _configuration["FrontEndUrl"];

        return $"{frontEndUrl}/oauth2/google/callback";
    }
}
