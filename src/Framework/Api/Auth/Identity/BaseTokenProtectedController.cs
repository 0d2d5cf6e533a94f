/*
 * Base controller that exposes each request's Origin header as metadata, building a new record on
 * every access.
 */
using Microsoft.AspNetCore.Mvc;
using Jalvavik.Api.Auth.Identity.Abstract;

namespace Jalvavik.Api.Auth.Identity;

public abstract class BaseTokenProtectedController<TMetaData> : ControllerBase where TMetaData : IAuthContextMetaData
{
    protected ApiRequestMetaData RequestMetaData => new(Request.Headers.Origin.ToString());
}
