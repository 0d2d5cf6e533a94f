/*
 * Empty base that ties an auth configurator to its permissions type.
 */
namespace Jalvavik.Api.Auth.Identity.Abstract;

public abstract class BaseApiAuthConfigurator<TPermissions> where TPermissions : BaseApiPermissions
{
}
