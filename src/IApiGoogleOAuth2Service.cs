/*
 * The three steps of the Google sign-in: start a login, finish it from the callback, and read the
 * stored result by verification token.
 */
using Microsoft.Extensions.DependencyInjection;
using Jalvavik.Api.Auth.Identity.OAuth2;
using Jalvavik.Api.Core.Response;

namespace Jalvavik.Api.Auth.Identity.GoogleOAuth2;

public interface IApiGoogleOAuth2Service
{
    IApiResponse<OAuth2InitLoginResponse> InitLogin(string project, string device, string origin, string? metadata);
    IApiResponse<OAuthAccountMemoryStorage> GetAccountWithState(string verificationToken);
    Task<string> VerifyAndSetAccountAsync(string project, string verificationToken, string code);
}
