/*
 * Credential kinds passed to the account and token services; OAuth2 is the single value.
 */
namespace Jalvavik.Api.Core.Enums;

public enum AuthApiCredentialType
{
    OAuth2
}
