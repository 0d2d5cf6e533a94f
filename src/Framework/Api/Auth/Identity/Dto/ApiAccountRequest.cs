/*
 * Account data sent for account creation; it carries only the e-mail.
 */
namespace Jalvavik.Api.Auth.Identity.Dto;

public sealed class ApiAccountRequest
{
    public required string Email { get; set; }
}
