// Stand-in for Google's sign-in, for local runs and tests: its token endpoint only.
// The authorization code stands for the user who signed in: it is the user's e-mail address,
// and the id_token answered is an unsigned JWT whose email claim is that code.
using System.IdentityModel.Tokens.Jwt;
using System.Net.Mail;
using System.Security.Claims;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();

app.MapPost("/token", (IFormCollection form, IConfiguration configuration) =>
{
    if (form["client_id"] != configuration["GoogleClientId"] || form["client_secret"] != configuration["GoogleClientSecret"])
    {
        return Results.Json(new { error = "invalid_client" }, statusCode: 401);
    }

    string code = form["code"].ToString();

    if (form["grant_type"] != "authorization_code" || !MailAddress.TryCreate(code, out _))
    {
        return Results.Json(new { error = "invalid_grant" }, statusCode: 400);
    }

    var idToken = new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(claims: [new Claim("email", code)]));

    return Results.Json(new { id_token = idToken });
}).DisableAntiforgery();

app.Run();
