/*
 * Builds the example host: registers the in-memory account, random-token and logger-based
 * monitoring services, adds the Google OAuth2 module with the example configurator and
 * permissions, then maps controllers and runs.
 */
using Jalvavik.Api.Auth.Identity.GoogleOAuth2;
using Jalvavik.Api.Auth.Identity.Services;
using Jalvavik.Api.Example;
using Jalvavik.Monitoring.Abstract;

var builder = WebApplication.CreateBuilder(args);

// what the framework's host hands the module
builder.Services.AddSingleton<IApiAccountService, InMemoryApiAccountService>();
builder.Services.AddSingleton<IApiTokenService, ExampleApiTokenService>();
builder.Services.AddSingleton(typeof(IMonitoringService<>), typeof(LoggerMonitoringService<>));

builder.Services.AddApiGoogleOauthAuth<ExampleAuthConfigurator, ExamplePermissions>();

var app = builder.Build();
app.MapControllers();
app.Run();
