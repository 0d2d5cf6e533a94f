/*
 * True for strings that are non-null and contain a non-whitespace character.
 */
using System.Diagnostics.CodeAnalysis;

namespace Jalvavik.Core.Extensions;

public static class StringExtension
{
    public static bool IsValidStr([NotNullWhen(true)] this string? value)
    {
        return !string.IsNullOrWhiteSpace(value);
    }
}
