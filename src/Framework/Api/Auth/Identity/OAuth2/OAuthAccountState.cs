/*
 * Sign-in progress states, serialized by name, such as "AccountCreated", rather than as numbers.
 */
using System.Text.Json.Serialization;

namespace Jalvavik.Api.Auth.Identity.OAuth2;

[JsonConverter(typeof(JsonStringEnumConverter<OAuthAccountState>))]
public enum OAuthAccountState
{
    None,
    RedirectUrlCreated,
    OAuthError,
    Error,
    AccountNotActive,
    AccountCreated
}
