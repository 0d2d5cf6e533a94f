/*
 * The payload-free part of a response: just its error code.
 */
using Jalvavik.Api.Core.Errors;

namespace Jalvavik.Api.Core.Response;

public interface IApiResponseMessage
{
    ResponseErrorCode ErrorCode { get; }
}
