/*
 * Serves three anonymous endpoints for a Google sign-in. The first starts a login and returns a
 * verification token with the provider URL. The callback takes the provider's state and code,
 * reads the project and token back out of the state, and lets the service finish the account. It
 * then redirects the browser to the front-end URL the service returns. The state endpoint lets the
 * front end read the stored result by token. All three go through the injected service, which
 * keeps the per-token record between these requests.
 */
using System.Text.Json;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Jalvavik.Api.Auth.Identity;
using Jalvavik.Api.Auth.Identity.Abstract;
using Jalvavik.Api.Core.Response;
using Jalvavik.Api.Core.Response.Factory;
using Jalvavik.Core.Extensions;

namespace Jalvavik.Api.Auth.Identity.GoogleOAuth2;

[ProducesResponseType(400)]
[ProducesResponseType(typeof(IApiResponseMessage), 401)]
[ProducesResponseType(typeof(IApiResponseMessage), 403)]
[ProducesResponseType(typeof(IApiResponseMessage), 404)]
public class ApiAuthController : BaseTokenProtectedController<IAuthContextMetaData>
{
    private readonly IApiGoogleOAuth2Service _apiGoogleOAuth2Service;

    public ApiAuthController(IApiGoogleOAuth2Service apiGoogleOAuth2Service)
    {
        _apiGoogleOAuth2Service = apiGoogleOAuth2Service;
    }

    [HttpGet("account/{project}/oauth2/google/{device}")]
    [AllowAnonymous]
    [ProducesResponseType(200, Type = typeof(IApiResponse<OAuth2InitLoginResponse>))]
    public IActionResult GoogleInitLogin(string project, string device, [FromQuery(Name = "metadata")] string? metadata = null)
    {
        // The origin comes from the base controller's request metadata; the service turns it into
        // the front-end URL the callback will later redirect to.
        return _apiGoogleOAuth2Service.InitLogin(project, device, RequestMetaData.RequestOrigin, metadata).AsActionResult();
    }

    [HttpGet("account/oauth2/google/callback")]
    [AllowAnonymous]
    [ProducesResponseType(302)]
    public async Task<IActionResult> GoogleCallback(string state, string code)
    {
        // The state is the escaped JSON that the service put into the provider URL, so it is
        // unescaped before parsing; a missing property makes GetProperty throw, and a JSON null
        // yields a null string that the check below rejects.
        using var document = JsonDocument.Parse(Uri.UnescapeDataString(state));
        var root = document.RootElement;

        var project = root.GetProperty("project").GetString();
        var verificationToken = root.GetProperty("verificationToken").GetString();

        // handle invalid params
        if (!project.IsValidStr() || !verificationToken.IsValidStr())
        {
            throw new Core.Exceptions.ApiBadRequestException("Invalid params when receiving google callback");
        }

        // Every branch of the service that returns reports failures through the cached state
        // rather than by throwing. The result is therefore always a front-end URL that carries the
        // token for the front end to check.
        var result = await _apiGoogleOAuth2Service.VerifyAndSetAccountAsync(project, verificationToken, code);

        return Redirect(result);
    }

    [HttpGet("account/{project}/oauth2/google/state/{verificationToken}")]
    [AllowAnonymous]
    [ProducesResponseType(200, Type = typeof(IApiResponse<OAuthAccountMemoryStorage>))]
    public IActionResult GetState(string project, string verificationToken)
    {
        // Unknown or expired tokens still give a NoError response whose State is None, so the
        // front end tells them apart by state, not by status.
        return _apiGoogleOAuth2Service.GetAccountWithState(verificationToken).AsActionResult();
    }
}
