/*
 * Keeps accounts in memory, keyed by project and pseudo, for the life of the service instance.
 * Creation keys by the request's e-mail, so a lookup finds an account only when the pseudo is that
 * e-mail; an unknown pair answers NotFound with a null payload.
 */
using System.Collections.Concurrent;
using Jalvavik.Api.Auth.Identity.Dto;
using Jalvavik.Api.Auth.Identity.Services;
using Jalvavik.Api.Core.Enums;
using Jalvavik.Api.Core.Errors;
using Jalvavik.Api.Core.Response;
using Jalvavik.Api.Core.Response.Factory;

namespace Jalvavik.Api.Example;

public sealed class InMemoryApiAccountService : IApiAccountService
{
    private readonly ConcurrentDictionary<(string Project, string Pseudo), ApiAccountResponse> _accounts = new();

    public Task<IApiResponse<ApiAccountResponse>> GetAccountByPseudoAsync(string project, string pseudo)
    {
        return Task.FromResult(_accounts.TryGetValue((project, pseudo), out var account)
            ? ApiResponseFactory.Create(ResponseErrorCode.NoError, account)
            : ApiResponseFactory.Create(ResponseErrorCode.NotFound, default(ApiAccountResponse)!));
    }

    public Task<IApiResponse<ApiAccountResponse>> CreateAccountAsync(string project, AuthApiAccountType accountType, AuthApiCredentialType credentialType, ApiCreateAccountWithLinkRequest request)
    {
        // On a repeated e-mail, GetOrAdd returns the existing account, so the same AccountId and
        // IsActive flag come back. Under contention the factory may run twice, but only one value
        // is kept.
        var account = _accounts.GetOrAdd((project, request.Account.Email), _ => new ApiAccountResponse
        {
            AccountId = Guid.NewGuid().ToString(),
            AccountType = accountType.Name,
            IsActive = true
        });

        return Task.FromResult(ApiResponseFactory.Create(ResponseErrorCode.NoError, account));
    }
}
