/*
 * Outcome codes of API responses; only NoError counts as success.
 */
namespace Jalvavik.Api.Core.Errors;

public enum ResponseErrorCode
{
    NoError,
    NotFound
}
