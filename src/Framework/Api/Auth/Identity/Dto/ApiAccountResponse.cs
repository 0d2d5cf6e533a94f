/*
 * Account answer with id, account type name and active flag, all settable.
 */
namespace Jalvavik.Api.Auth.Identity.Dto;

public sealed class ApiAccountResponse
{
    public required string AccountId { get; set; }

    public required string AccountType { get; set; }

    public required bool IsActive { get; set; }
}
