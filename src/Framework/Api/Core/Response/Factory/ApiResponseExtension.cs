/*
 * Maps responses to HTTP results: success gives 200 with the whole response, and any other code
 * gives 404.
 */
using Microsoft.AspNetCore.Mvc;

namespace Jalvavik.Api.Core.Response.Factory;

public static class ApiResponseExtension
{
    public static IActionResult AsActionResult<T>(this IApiResponse<T> response)
    {
        return response.IsApiSuccess ? new OkObjectResult(response) : new NotFoundObjectResult(response);
    }
}
