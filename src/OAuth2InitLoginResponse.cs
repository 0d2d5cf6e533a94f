/*
 * Answer to starting a sign-in: the verification token and the provider redirect URL.
 */
namespace Jalvavik.Api.Auth.Identity.GoogleOAuth2;

public sealed class OAuth2InitLoginResponse
{
    public required string LoginVerificationToken { get; set; }

    public required string RedirectUrl { get; set; }
}
