/*
 * Holds the request's Origin header, empty when the header is absent.
 */
namespace Jalvavik.Api.Auth.Identity;

public sealed record ApiRequestMetaData(string RequestOrigin);
