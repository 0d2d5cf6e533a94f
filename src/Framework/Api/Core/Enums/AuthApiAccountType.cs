/*
 * Open, string-based account type; records compare by Name, so FromString("OAuth2") equals OAuth2.
 */
namespace Jalvavik.Api.Core.Enums;

public sealed record AuthApiAccountType(string Name)
{
    public static readonly AuthApiAccountType OAuth2 = new(nameof(OAuth2));

    public static AuthApiAccountType FromString(string name)
    {
        return new AuthApiAccountType(name);
    }
}
