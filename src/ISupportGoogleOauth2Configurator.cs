using Jalvavik.Api.Auth.Identity.Abstract;
using Jalvavik.Api.Auth.Identity.Dto;

namespace Jalvavik.Api.Auth.Identity.GoogleOAuth2;

/// <summary>
/// GetGoogleOauth2FrontEndRedirectUrl receives null when the callback finds no cached entry, so
/// implementations must accept a null origin.
/// </summary>
public interface ISupportGoogleOauth2Configurator
{
    /// <summary>
    /// Client id and secret are used both for the authorization URL and for the code exchange.
    /// </summary>
    GoogleOauth2Configs GetGoogleOAuth2Configs();

    /// <summary>
    /// Get the api base url to be used with this server
    /// example: http://127.0.0.1:5002/api
    /// </summary>
    public string GetGoogleOauth2AuthApiBaseUrl();

    /// <summary>
    /// Get the redirect url to be used whem back to the front end end
    /// example: http://localhost:4200/oauth2/google/callback
    /// </summary>
    public string GetGoogleOauth2FrontEndRedirectUrl(string? origin);
}
