/*
 * Makes MVC discover a controller's assembly. It calls AddControllers and adds the assembly as an
 * application part unless it is already listed, so registering several controllers from one
 * assembly adds that assembly once.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.Extensions.DependencyInjection;

namespace Jalvavik.Api.Core.Controllers;

public static class ApiControllerExtension
{
    public static IServiceCollection RegisterController<TController>(this IServiceCollection services) where TController : ControllerBase
    {
        var assembly = typeof(TController).Assembly;
        var applicationParts = services.AddControllers().PartManager.ApplicationParts;

        if (!applicationParts.OfType<AssemblyPart>().Any(part => part.Assembly == assembly))
        {
            applicationParts.Add(new AssemblyPart(assembly));
        }

        return services;
    }
}
