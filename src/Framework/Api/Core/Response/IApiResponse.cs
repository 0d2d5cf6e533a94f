/*
 * Read-only response contract with payload and success flag, covariant in T.
 */
namespace Jalvavik.Api.Core.Response;

public interface IApiResponse<out T> : IApiResponseMessage
{
    T Response { get; }
    bool IsApiSuccess { get; }
}
