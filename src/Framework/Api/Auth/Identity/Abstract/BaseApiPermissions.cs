/*
 * Empty base required by BaseApiAuthConfigurator's TPermissions constraint.
 */
namespace Jalvavik.Api.Auth.Identity.Abstract;

public abstract class BaseApiPermissions
{
}
