/*
 * Pairs an account with its token for a completed sign-in; FromCompleteAccount wraps both
 * references without copying them.
 */
namespace Jalvavik.Api.Auth.Identity.Dto;

public sealed class ApiAuthResponse
{
    public required ApiAccountResponse Account { get; set; }

    public required ApiTokenResponse Token { get; set; }

    public static ApiAuthResponse FromCompleteAccount(ApiAccountResponse account, ApiTokenResponse token)
    {
        return new ApiAuthResponse { Account = account, Token = token };
    }
}
