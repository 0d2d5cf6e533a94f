/*
 * Registers one ApiMemoryCache instance as a keyed singleton under the configured CacheName, with
 * options applied once at registration, so each cache name resolves to its own shared store.
 */
using Microsoft.Extensions.DependencyInjection;
using Jalvavik.Api.Core.Cache;

namespace Jalvavik.Api.Core.Dependency;

public static class ApiDependencyExtension
{
    public static IServiceCollection AddApiMemoryCacheSupport<TKey, TValue>(this IServiceCollection services, Action<ApiMemoryCacheOptions> configure) where TKey : notnull
    {
        var options = new ApiMemoryCacheOptions();
        configure(options);

        return services.AddKeyedSingleton<IApiMemoryCache<TKey, TValue>>(options.CacheName, new ApiMemoryCache<TKey, TValue>(options));
    }
}
