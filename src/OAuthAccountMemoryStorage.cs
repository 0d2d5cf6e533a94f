/*
 * Immutable snapshot of one pending sign-in: device, front-end URL, metadata, state and, once
 * signed in, auth data. The With methods return changed copies, so the holder must store the
 * returned value for a change to stick.
 */
using Jalvavik.Api.Auth.Identity.Dto;
using Jalvavik.Api.Auth.Identity.OAuth2;

namespace Jalvavik.Api.Auth.Identity.GoogleOAuth2;

public sealed record OAuthAccountMemoryStorage
{
    public required ApiAuthResponse? AuthData { get; init; }

    public required string Device { get; init; }

    public required string FrontEndRedirectUrl { get; init; }

    public required string? Metadata { get; init; }

    public required OAuthAccountState State { get; init; }

    public OAuthAccountMemoryStorage WithUpdatedState(OAuthAccountState state)
    {
        return this with { State = state };
    }

    public OAuthAccountMemoryStorage WithUpdatedAuthData(ApiAuthResponse authData)
    {
        return this with { AuthData = authData };
    }
}
