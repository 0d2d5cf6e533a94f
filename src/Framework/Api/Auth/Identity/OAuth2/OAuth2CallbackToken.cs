/*
 * Binds the id_token field of an OAuth2 token response to IdToken.
 */
using System.Text.Json.Serialization;

namespace Jalvavik.Api.Auth.Identity.OAuth2;

public sealed class OAuth2CallbackToken
{
    [JsonPropertyName("id_token")]
    public required string IdToken { get; set; }
}
