/*
 * Creates API responses as ApiResponse records behind the IApiResponse interface.
 */
using Jalvavik.Api.Core.Errors;

namespace Jalvavik.Api.Core.Response.Factory;

public static class ApiResponseFactory
{
    public static IApiResponse<T> Create<T>(ResponseErrorCode errorCode, T response)
    {
        return new ApiResponse<T>(errorCode, response);
    }
}
