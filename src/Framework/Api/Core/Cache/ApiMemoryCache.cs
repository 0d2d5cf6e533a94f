/*
 * Typed cache over its own MemoryCache. Each set replaces the key's entry and restarts a fixed
 * expiry, and AddOrRemove turns a null value into a removal. Values are wrapped in
 * ApiMemoryCacheEntry so a hit always yields a non-null entry.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.Caching.Memory;

namespace Jalvavik.Api.Core.Cache;

internal sealed class ApiMemoryCache<TKey, TValue> : IApiMemoryCache<TKey, TValue> where TKey : notnull
{
    private readonly MemoryCache _memoryCache = new(new MemoryCacheOptions());
    private readonly TimeSpan _dataExpiration;

    public ApiMemoryCache(ApiMemoryCacheOptions options)
    {
        // DataExpirationSeconds must be positive, because MemoryCache.Set rejects a zero or
        // negative relative expiration.
        _dataExpiration = TimeSpan.FromSeconds(options.DataExpirationSeconds);
    }

    public void AddOrRemove(TKey key, TValue? value)
    {
        if (value is null)
        {
            _memoryCache.Remove(key);
            return;
        }

        AddOrUpdate(key, value);
    }

    public void AddOrUpdate(TKey key, TValue value)
    {
        _memoryCache.Set(key, new ApiMemoryCacheEntry<TValue>(value), _dataExpiration);
    }

    public bool TryGetValue(TKey key, [NotNullWhen(true)] out ApiMemoryCacheEntry<TValue>? entry)
    {
        return _memoryCache.TryGetValue(key, out entry) && entry is not null;
    }
}
