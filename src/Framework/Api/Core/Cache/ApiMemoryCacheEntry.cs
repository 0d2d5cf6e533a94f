/*
 * Wrapper that lets even default values be cached as non-null entries.
 */
namespace Jalvavik.Api.Core.Cache;

public sealed record ApiMemoryCacheEntry<TValue>(TValue Content);
