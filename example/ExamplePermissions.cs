/*
 * Empty permissions type used as the example's TPermissions argument.
 */
using Jalvavik.Api.Auth.Identity.Abstract;

namespace Jalvavik.Api.Example;

public sealed class ExamplePermissions : BaseApiPermissions
{
}
