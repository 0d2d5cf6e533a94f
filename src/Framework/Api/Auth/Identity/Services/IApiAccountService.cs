/*
 * Account store contract: look up an account by project and pseudo, or create one in a project
 * from a request with account and credential types.
 */
using Jalvavik.Api.Auth.Identity.Dto;
using Jalvavik.Api.Core.Enums;
using Jalvavik.Api.Core.Response;

namespace Jalvavik.Api.Auth.Identity.Services;

public interface IApiAccountService
{
    Task<IApiResponse<ApiAccountResponse>> GetAccountByPseudoAsync(string project, string pseudo);

    Task<IApiResponse<ApiAccountResponse>> CreateAccountAsync(string project, AuthApiAccountType accountType, AuthApiCredentialType credentialType, ApiCreateAccountWithLinkRequest request);
}
