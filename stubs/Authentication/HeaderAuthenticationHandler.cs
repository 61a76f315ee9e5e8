// Stand-in for the sign-in (Azure AD in production), which is not rebuilt here. It trusts the
// caller's identity as given in request headers: X-User-Email (the name), X-User-GivenName,
// X-User-Surname and X-User-Roles (comma-separated). A request without X-User-Email has no identity.
using System.Security.Claims;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Options;

namespace Stubs.Authentication;

public class HeaderAuthenticationHandler(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder)
    : AuthenticationHandler<AuthenticationSchemeOptions>(options, logger, encoder)
{
    public const string SchemeName = "StandInHeaders";

    protected override Task<AuthenticateResult> HandleAuthenticateAsync()
    {
        string? email = Request.Headers["X-User-Email"];
        if (string.IsNullOrEmpty(email)) return Task.FromResult(AuthenticateResult.NoResult());

        var claims = new List<Claim> { new(ClaimTypes.Name, email) };
        if (Request.Headers["X-User-GivenName"] is [{ } givenName]) claims.Add(new(ClaimTypes.GivenName, givenName));
        if (Request.Headers["X-User-Surname"] is [{ } surname]) claims.Add(new(ClaimTypes.Surname, surname));
        claims.AddRange(Request.Headers["X-User-Roles"].ToString()
            .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(role => new Claim(ClaimTypes.Role, role)));

        var principal = new ClaimsPrincipal(new ClaimsIdentity(claims, SchemeName));
        return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(principal, SchemeName)));
    }
}
