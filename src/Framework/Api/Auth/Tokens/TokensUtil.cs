/*
 * Builds random strings of the requested length from 62 ASCII letters and digits using the
 * cryptographic random generator.
 */
using System.Security.Cryptography;

namespace Jalvavik.Api.Auth.Tokens;

public static class TokensUtil
{
    private const string UrlSafeChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

    public static string GenerateRandomString(int length)
    {
        return RandomNumberGenerator.GetString(UrlSafeChars, length);
    }
}
