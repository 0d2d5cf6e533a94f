/*
 * Token answer carrying only the refresh token string.
 */
namespace Jalvavik.Api.Auth.Identity.Dto;

public sealed class ApiTokenResponse
{
    public required string RefreshToken { get; set; }
}
