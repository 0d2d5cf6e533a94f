/*
 * Bad request exception with a message; BadHttpRequestException gives it status 400 by default.
 */
using Microsoft.AspNetCore.Http;

namespace Jalvavik.Api.Core.Exceptions;

public class ApiBadRequestException : BadHttpRequestException
{
    public ApiBadRequestException(string message) : base(message)
    {
    }
}
