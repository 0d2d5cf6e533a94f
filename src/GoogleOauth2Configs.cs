/*
 * Holds the client credentials and token endpoint used for the code exchange; the endpoint
 * defaults to Google's.
 */
using Jalvavik.Core.Extensions;

namespace Jalvavik.Api.Auth.Identity.GoogleOAuth2;

public sealed class GoogleOauth2Configs
{
    public required string GoogleClientId { get; set; }

    public required string GoogleClientSecret { get; set; }

    public string GoogleTokenUrl { get; set; } = "https://oauth2.googleapis.com/token";
}
