/*
 * Cache settings: the registration key name and the expiry in seconds.
 */
namespace Jalvavik.Api.Core.Cache;

public sealed class ApiMemoryCacheOptions
{
    public string CacheName { get; set; } = string.Empty;

    public int DataExpirationSeconds { get; set; }
}
