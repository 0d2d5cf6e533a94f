extern alias GoogleStub;
using Microsoft.AspNetCore.Mvc.Testing;

namespace Jalvavik.Api.Auth.Identity.GoogleOAuth2.Tests;

// Google's token endpoint stand-in on the loopback address that the example's settings name
public sealed class GoogleStubFixture : WebApplicationFactory<GoogleStub::Program>
{
    public GoogleStubFixture()
    {
        UseKestrel();
        StartServer();
    }
}
