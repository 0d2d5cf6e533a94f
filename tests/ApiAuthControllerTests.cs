/*
 * Runs the Google sign-in flow through the example host, with GoogleStubFixture serving the token
 * exchange. A sign-in starts a login, calls the callback with its state and a code, then reads the
 * stored sign-in by verification token. Both fixtures live for the whole class, so accounts made
 * in one test stay in the in-memory store for later ones.
 */
using System.Net;
using System.Text.Json;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Jalvavik.Api.Auth.Identity.Services;
using Xunit;

namespace Jalvavik.Api.Auth.Identity.GoogleOAuth2.Tests;

public class ApiAuthControllerTests : IClassFixture<GoogleStubFixture>, IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _example;
    private readonly HttpClient _client;

    /// <summary>
    /// Taking googleStub makes xUnit build that fixture, whose constructor starts its server before
    /// these tests run.
    /// </summary>
    public ApiAuthControllerTests(GoogleStubFixture googleStub, WebApplicationFactory<Program> example)
    {
        _example = example;
        // Redirects are not followed, so the callback's 302 status and Location header reach the
        // assertions.
        _client = example.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
    }

    private async Task<JsonElement> GetResponseAsync(string url)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, url);
        // Each request sent here carries this Origin, which the front-end URL assertions expect
        // back.
        request.Headers.Add("Origin", "http://app.test");
        var response = await _client.SendAsync(request);

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement.GetProperty("response");
    }

    private async Task<(string Token, string State)> InitLoginAsync()
    {
        var login = await GetResponseAsync("/account/p1/oauth2/google/web?metadata=m");
        var redirectUrl = login.GetProperty("redirectUrl").GetString()!;

        // Takes the still-escaped text after "state=" (6 characters), so state must be the last
        // query parameter.
        return (login.GetProperty("loginVerificationToken").GetString()!, redirectUrl[(redirectUrl.IndexOf("state=") + 6)..]);
    }

    private async Task<(string Token, HttpResponseMessage Callback, JsonElement Storage)> SignInAsync(string code)
    {
        var (token, state) = await InitLoginAsync();
        var callback = await _client.GetAsync($"/account/oauth2/google/callback?state={state}&code={code}");

        return (token, callback, await GetResponseAsync($"/account/p1/oauth2/google/state/{token}"));
    }

    [Fact]
    public async Task InitLogin_KeepsPendingSignInAndAnswersGoogleUrl()
    {
        var (token, state) = await InitLoginAsync();
        var storage = await GetResponseAsync($"/account/p1/oauth2/google/state/{token}");

        // The verification token is 64 characters long, and the unescaped state embeds it.
        Assert.Equal(64, token.Length);
        Assert.Contains(token, Uri.UnescapeDataString(state));
        Assert.Equal("RedirectUrlCreated", storage.GetProperty("state").GetString());
        Assert.Equal("web", storage.GetProperty("device").GetString());
        Assert.Equal("m", storage.GetProperty("metadata").GetString());
        Assert.Equal("http://app.test/oauth2/google/callback", storage.GetProperty("frontEndRedirectUrl").GetString());
    }

    [Fact]
    public async Task Callback_CreatesAccountAndRedirectsToFrontEnd()
    {
        var (token, callback, storage) = await SignInAsync("alice@example.com");

        Assert.Equal(HttpStatusCode.Redirect, callback.StatusCode);
        // The callback redirects to the stored front-end URL with the verification token added as
        // a query parameter.
        Assert.Equal($"http://app.test/oauth2/google/callback?verificationToken={token}", callback.Headers.Location!.ToString());
        Assert.Equal("AccountCreated", storage.GetProperty("state").GetString());
        // accountType is the OAuth2 type's Name, and ExampleApiTokenService supplies the
        // 64-character refresh token.
        Assert.Equal("OAuth2", storage.GetProperty("authData").GetProperty("account").GetProperty("accountType").GetString());
        Assert.Equal(64, storage.GetProperty("authData").GetProperty("token").GetProperty("refreshToken").GetString()!.Length);
    }

    [Fact]
    public async Task GetState_UnknownToken_AnswersNone()
    {
        var storage = await GetResponseAsync("/account/p1/oauth2/google/state/unknown");

        Assert.Equal("None", storage.GetProperty("state").GetString());
    }

    [Fact]
    public async Task Callback_CodeRefusedByGoogle_LeavesOAuthError()
    {
        // "not-an-email" is no valid mail address, so the GoogleStubFixture token endpoint answers
        // invalid_grant and the sign-in ends in OAuthError.
        var (_, _, storage) = await SignInAsync("not-an-email");

        Assert.Equal("OAuthError", storage.GetProperty("state").GetString());
    }

    [Fact]
    public async Task Callback_SameEmailTwice_SignsInSameAccount()
    {
        var (_, _, first) = await SignInAsync("carol@example.com");
        var (_, _, second) = await SignInAsync("carol@example.com");

        // The second sign-in hits the existing GetOrAdd entry, so both stored sign-ins carry one
        // account id.
        Assert.Equal(
            first.GetProperty("authData").GetProperty("account").GetProperty("accountId").GetString(),
            second.GetProperty("authData").GetProperty("account").GetProperty("accountId").GetString());
    }

    [Fact]
    public async Task Callback_InactiveAccount_LeavesAccountNotActive()
    {
        await SignInAsync("bob@example.com");
        // The in-memory service returns the stored account itself, so setting IsActive to false
        // deactivates that e-mail for the next sign-in.
        var accounts = _example.Services.GetRequiredService<IApiAccountService>();
        (await accounts.GetAccountByPseudoAsync("p1", "bob@example.com")).Response.IsActive = false;

        var (_, _, storage) = await SignInAsync("bob@example.com");

        Assert.Equal("AccountNotActive", storage.GetProperty("state").GetString());
    }

    [Fact]
    public async Task Callback_UnknownVerificationToken_RedirectsToConfiguredFrontEnd()
    {
        // Hand-built state naming project p1 and a token with no pending sign-in.
        var state = Uri.EscapeDataString("{\"project\":\"p1\",\"verificationToken\":\"unknown\"}");
        var callback = await _client.GetAsync($"/account/oauth2/google/callback?state={state}&code=alice@example.com");

        // With no stored sign-in and no Origin header sent by GetAsync, the redirect falls back to
        // the configured front-end URL.
        Assert.Equal("http://127.0.0.1:4200/oauth2/google/callback?verificationToken=unknown", callback.Headers.Location!.ToString());
    }

    [Fact]
    public async Task Callback_StateWithoutVerificationToken_AnswersBadRequest()
    {
        // An empty verificationToken in the state is rejected with 400.
        var state = Uri.EscapeDataString("{\"project\":\"p1\",\"verificationToken\":\"\"}");
        var callback = await _client.GetAsync($"/account/oauth2/google/callback?state={state}&code=alice@example.com");

        Assert.Equal(HttpStatusCode.BadRequest, callback.StatusCode);
    }
}
