/*
 * Empty marker interface constraining token-protected controllers' metadata type.
 */
namespace Jalvavik.Api.Auth.Identity.Abstract;

public interface IAuthContextMetaData
{
}
