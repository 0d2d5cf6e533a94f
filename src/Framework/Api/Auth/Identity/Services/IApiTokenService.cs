/*
 * Token contract: issue a refresh token for a device and account with given account and credential
 * types.
 */
using Jalvavik.Api.Auth.Identity.Dto;
using Jalvavik.Api.Core.Enums;
using Jalvavik.Api.Core.Response;

namespace Jalvavik.Api.Auth.Identity.Services;

public interface IApiTokenService
{
    Task<IApiResponse<ApiTokenResponse>> RefreshTokenAsync(string device, string accountId, AuthApiAccountType accountType, AuthApiCredentialType credentialType);
}
