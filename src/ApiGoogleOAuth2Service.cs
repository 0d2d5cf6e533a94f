/*
 * Runs the server side of a Google authorization-code sign-in and keeps each login's progress in a
 * keyed memory cache under a random verification token. InitLogin creates the token and caches a
 * record in RedirectUrlCreated state. It returns the provider URL, whose state parameter carries
 * the project and token. On callback, VerifyAndSetAccountAsync exchanges the code for tokens and
 * reads the email from the ID token. It then finds or creates the account, issues device tokens
 * and writes the outcome state and auth data under the same token. GetAccountWithState reads that
 * record back for the front end.
 */
using System.IdentityModel.Tokens.Jwt;
using System.Net.Http.Headers;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Jalvavik.Api.Auth.Identity.Abstract;
using Jalvavik.Api.Auth.Identity.Dto;
using Jalvavik.Api.Auth.Identity.OAuth2;
using Jalvavik.Api.Auth.Identity.Services;
using Jalvavik.Api.Auth.Tokens;
using Jalvavik.Api.Core.Cache;
using Jalvavik.Api.Core.Enums;
using Jalvavik.Api.Core.Errors;
using Jalvavik.Api.Core.Response;
using Jalvavik.Api.Core.Response.Factory;
using Jalvavik.Core.Extensions;
using Jalvavik.Monitoring.Abstract;

namespace Jalvavik.Api.Auth.Identity.GoogleOAuth2;

internal class ApiGoogleOAuth2Service : IApiGoogleOAuth2Service
{

    private readonly ISupportGoogleOauth2Configurator _configurator;
    private readonly IApiAccountService _apiAccountService;
    private readonly IApiTokenService _apiTokenService;
    private readonly IMonitoringService<ApiGoogleOAuth2Service> _monitoring;
    /// <summary>
    /// Per-login records keyed by verification token; this is the only state carried from InitLogin
    /// to the callback and the state endpoint, since the service itself is registered transient.
    /// </summary>
    private readonly IApiMemoryCache<string, OAuthAccountMemoryStorage> _apiMemoryCache;

    public ApiGoogleOAuth2Service(ISupportGoogleOauth2Configurator configurator, [FromKeyedServices(nameof(ApiGoogleOAuth2Service))] IApiMemoryCache<string, OAuthAccountMemoryStorage> apiMemoryCache, IMonitoringService<ApiGoogleOAuth2Service> monitoring, IApiAccountService apiAccountService, IApiTokenService apiTokenService)
    {
        _configurator = configurator;
        _apiAccountService = apiAccountService;
        _apiTokenService = apiTokenService;
        _apiMemoryCache = apiMemoryCache;
        _monitoring = monitoring;
    }

    /// <summary>
    /// The same callback URL goes into both the authorization URL and the token exchange, because
    /// OAuth 2.0 requires the redirect_uri of the two requests to match; it points at the
    /// controller's callback route.
    /// </summary>
    private string GetRedirectUrl()
    {
        return $"{_configurator.GetGoogleOauth2AuthApiBaseUrl()}/account/oauth2/google/callback";
    }

    private string GenerateRequestUrl(string project, string verificationToken)
    {
        var oauth2Configs = _configurator.GetGoogleOAuth2Configs();

        // Example: project "demo" and token "abc" give
        // {"project":"demo","verificationToken":"abc"}, escaped so the whole JSON survives as one
        // query value.
        var state = Uri.EscapeDataString($"{{\"project\":\"{project}\",\"verificationToken\":\"{verificationToken}\"}}");

        // The openid scope is what makes the provider return the ID token that the email is later
        // read from.
        return $"https://accounts.google.com/o/oauth2/v2/auth?response_type=code&client_id={oauth2Configs.GoogleClientId}&redirect_uri={GetRedirectUrl()}&scope=openid%20email%20profile&state={state}";
    }

    /// <summary>
    /// Returns null both when the endpoint answers with a non-success status and when any exception
    /// is thrown (after logging it); the caller maps null to OAuthError.
    /// </summary>
    private async Task<OAuth2CallbackToken?> GetGoogleTokensAsync(string code, string redirectUrl)
    {
        var oauth2Configs = _configurator.GetGoogleOAuth2Configs();

        try
        {
            using (var client = new HttpClient())
            {
                var content = new FormUrlEncodedContent([
                new KeyValuePair<string, string>("code", code),
                new KeyValuePair<string, string>("client_id", oauth2Configs.GoogleClientId),
                new KeyValuePair<string, string>("client_secret", oauth2Configs.GoogleClientSecret),
                new KeyValuePair<string, string>("redirect_uri", redirectUrl),
                new KeyValuePair<string, string>("grant_type", "authorization_code"),
                ]);

                var response = await client.PostAsync(oauth2Configs.GoogleTokenUrl, content);

                var responseContent = await response.Content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    // Parse and use the access token
                    return JsonSerializer.Deserialize<OAuth2CallbackToken>(responseContent);
                }
                else
                {
                    // Handle error
                    return null;
                }
            }
        }
        catch (Exception ex)
        {
            _monitoring.LogException(ex);
            return null;
        }
    }

    public IApiResponse<OAuth2InitLoginResponse> InitLogin(string project, string device, string origin, string? metadata)
    {
        // The 64-character random string is both the cache key and the value the front end later
        // uses to poll the state.
        var verificationToken = TokensUtil.GenerateRandomString(64);
        var redirectUrl = GenerateRequestUrl(project, verificationToken);

        // The record must be cached before the URL is returned, so that the callback and the state
        // poll can find it; AuthData stays null until a sign-in succeeds.
        _apiMemoryCache.AddOrRemove(verificationToken, new OAuthAccountMemoryStorage
        {
            AuthData = null,
            Device = device,
            FrontEndRedirectUrl = _configurator.GetGoogleOauth2FrontEndRedirectUrl(origin),
            Metadata = metadata,
            State = OAuthAccountState.RedirectUrlCreated
        });

        return ApiResponseFactory.Create(
            ResponseErrorCode.NoError,
            new OAuth2InitLoginResponse()
            {
                LoginVerificationToken = verificationToken,
                RedirectUrl = redirectUrl
            }
        );
    }

    public IApiResponse<OAuthAccountMemoryStorage> GetAccountWithState(string verificationToken)
    {
        if (_apiMemoryCache.TryGetValue(verificationToken, out var result))
        {
            return ApiResponseFactory.Create(ResponseErrorCode.NoError, result.Content);
        }

        // A placeholder record with empty strings and State None stands for a token that was never
        // issued or has expired.
        return ApiResponseFactory.Create(
            ResponseErrorCode.NoError,
            new OAuthAccountMemoryStorage
            {
                AuthData = null,
                Device = string.Empty,
                FrontEndRedirectUrl = string.Empty,
                Metadata = default,
                State = OAuthAccountState.None
            }
        );
    }

    public async Task<string> VerifyAndSetAccountAsync(string project, string verificationToken, string code)
    {
        // default: redirect to fe with verification token: the fe will handle the error by calling the check state endpoin
        var redirectUrl = _configurator.GetGoogleOauth2FrontEndRedirectUrl(null);
        // With no cached record the origin-specific URL is unknown, so the configurator's default
        // (origin null) is used; the front end then finds State None.
        redirectUrl += $"?verificationToken={verificationToken}";

        if (!_apiMemoryCache.TryGetValue(verificationToken, out var apiMemoryCacheEntry))
        {
            return redirectUrl;
        }

        var accountStorage = apiMemoryCacheEntry.Content;

        redirectUrl = $"{accountStorage.FrontEndRedirectUrl}?verificationToken={verificationToken}";

        // getting tokens
        var oAuthCallbackTokens = await GetGoogleTokensAsync(code, GetRedirectUrl());

        // A failed code exchange is stored as OAuthError; every later failure is stored as Error
        // or AccountNotActive instead.
        if (oAuthCallbackTokens is null)
        {
            _monitoring.LogError("Error getting tokens google oauth token.");
            _apiMemoryCache.AddOrUpdate(verificationToken, accountStorage.WithUpdatedState(OAuthAccountState.OAuthError));
            return redirectUrl;
        }

        // reading token
        var token = new JwtSecurityTokenHandler().ReadJwtToken(oAuthCallbackTokens.IdToken);

        // The email is read from the ID token's payload claims; a missing claim gives null, which
        // the check below stores as Error.
        var email = token.Claims.FirstOrDefault(c => c.Type == "email")?.Value;

        if (!email.IsValidStr())
        {
            _monitoring.LogError("Error getting tokens google oauth token.");
            _apiMemoryCache.AddOrUpdate(verificationToken, accountStorage.WithUpdatedState(OAuthAccountState.Error));
            return redirectUrl;
        }

        // preparing response
        var accountResult = await _apiAccountService.GetAccountByPseudoAsync(project, email);

        // Any unsuccessful lookup by email is treated as "no such account", so the code creates
        // one with OAuth2 account and credential types.
        if (!accountResult.IsApiSuccess) // user doesn't exist, let's create it
        {
            var account = new ApiAccountRequest()
            {
                Email = email,
            };

            accountResult = await _apiAccountService.CreateAccountAsync(project, AuthApiAccountType.OAuth2, AuthApiCredentialType.OAuth2, ApiCreateAccountWithLinkRequest.FromAccount(account));

            if (!accountResult.IsApiSuccess)
            {
                _apiMemoryCache.AddOrUpdate(verificationToken, accountStorage.WithUpdatedState(OAuthAccountState.Error));
                return redirectUrl;
            }
        }
        else if (!accountResult.Response.IsActive)
        {
            // An existing but inactive account stops the flow before any token is issued.
            _apiMemoryCache.AddOrUpdate(verificationToken, accountStorage.WithUpdatedState(OAuthAccountState.AccountNotActive));
            return redirectUrl;
        }

        // generating tokens for the device
        var refreshTokenResult = await _apiTokenService.RefreshTokenAsync(accountStorage.Device, accountResult.Response.AccountId, AuthApiAccountType.FromString(accountResult.Response.AccountType), AuthApiCredentialType.OAuth2);

        // Tokens are issued for the device that was recorded at InitLogin, not for one taken from
        // the callback request.
        if (!refreshTokenResult.IsApiSuccess)
        {
            _apiMemoryCache.AddOrUpdate(verificationToken, accountStorage.WithUpdatedState(OAuthAccountState.Error));
            return redirectUrl;
        }

        var authResponse = ApiAuthResponse.FromCompleteAccount(accountResult.Response, refreshTokenResult.Response);

        // Only this path stores auth data, together with AccountCreated, for both new and existing
        // accounts.
        _apiMemoryCache.AddOrUpdate(verificationToken, accountStorage.WithUpdatedState(OAuthAccountState.AccountCreated).WithUpdatedAuthData(authResponse));

        return redirectUrl;
    }
}
