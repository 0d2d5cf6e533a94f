/*
 * Answers every refresh request with a new 64-character random refresh token and NoError. The
 * device, account and type arguments are ignored, and nothing is stored.
 */
using Jalvavik.Api.Auth.Identity.Dto;
using Jalvavik.Api.Auth.Identity.Services;
using Jalvavik.Api.Auth.Tokens;
using Jalvavik.Api.Core.Enums;
using Jalvavik.Api.Core.Errors;
using Jalvavik.Api.Core.Response;
using Jalvavik.Api.Core.Response.Factory;

namespace Jalvavik.Api.Example;

public sealed class ExampleApiTokenService : IApiTokenService
{
    public Task<IApiResponse<ApiTokenResponse>> RefreshTokenAsync(string device, string accountId, AuthApiAccountType accountType, AuthApiCredentialType credentialType)
    {
        var token = new ApiTokenResponse { RefreshToken = TokensUtil.GenerateRandomString(64) };

        return Task.FromResult(ApiResponseFactory.Create(ResponseErrorCode.NoError, token));
    }
}
