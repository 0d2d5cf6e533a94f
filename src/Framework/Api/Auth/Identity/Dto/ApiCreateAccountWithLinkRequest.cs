/*
 * Wraps an account request for account creation; FromAccount stores the given request as is.
 */
namespace Jalvavik.Api.Auth.Identity.Dto;

public sealed class ApiCreateAccountWithLinkRequest
{
    public required ApiAccountRequest Account { get; set; }

    public static ApiCreateAccountWithLinkRequest FromAccount(ApiAccountRequest account)
    {
        return new ApiCreateAccountWithLinkRequest { Account = account };
    }
}
