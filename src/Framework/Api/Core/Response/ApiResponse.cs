/*
 * Immutable response record; success means the error code is NoError.
 */
using Jalvavik.Api.Core.Errors;

namespace Jalvavik.Api.Core.Response;

public sealed record ApiResponse<T>(ResponseErrorCode ErrorCode, T Response) : IApiResponse<T>
{
    public bool IsApiSuccess => ErrorCode == ResponseErrorCode.NoError;
}
