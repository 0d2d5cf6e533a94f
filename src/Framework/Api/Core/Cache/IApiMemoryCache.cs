using System.Diagnostics.CodeAnalysis;

namespace Jalvavik.Api.Core.Cache;

public interface IApiMemoryCache<TKey, TValue> where TKey : notnull
{
    /// <summary>
    /// Add the value, or remove the key when the value is null
    /// </summary>
    void AddOrRemove(TKey key, TValue? value);

    void AddOrUpdate(TKey key, TValue value);

    bool TryGetValue(TKey key, [NotNullWhen(true)] out ApiMemoryCacheEntry<TValue>? entry);
}
