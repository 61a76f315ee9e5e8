using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CallOff.Tests;

/// <summary>
/// The real program, started against the services that scripts/services.sh runs; e-mail goes to a
/// folder of its own.
/// </summary>
public class CallOffApi : WebApplicationFactory<Program>
{
    public string Outbox { get; } = Directory.CreateTempSubdirectory("calloff-mail").FullName;

    public CallOffApi() => Settings["CommunicationResource:ConnectionString"] = $"endpoint={Outbox};accesskey=test";

    public Dictionary<string, string?> Settings { get; } = new();

    protected override void ConfigureWebHost(Microsoft.AspNetCore.Hosting.IWebHostBuilder builder) =>
        builder.ConfigureAppConfiguration((_, configuration) => configuration.AddInMemoryCollection(Settings));

    /// <summary>
    /// A client signed in through the stand-in with the given roles (none: no identity).
    /// </summary>
    public HttpClient As(string email, params string[] roles)
    {
        var client = CreateClient();
        if (roles.Length == 0) return client;
        client.DefaultRequestHeaders.Add("X-User-Email", email);
        client.DefaultRequestHeaders.Add("X-User-GivenName", email.Split('@')[0]);
        client.DefaultRequestHeaders.Add("X-User-Surname", "Tester");
        client.DefaultRequestHeaders.Add("X-User-Roles", string.Join(",", roles));
        return client;
    }

    public HttpClient BidManager() => As("bid.manager@calloff.example", "BidManager");

    public HttpClient UnitManager(string email = "unit.manager@calloff.example") => As(email, "UnitManager");
}

[CollectionDefinition(nameof(CallOffApi))]
public class CallOffApiCollection : ICollectionFixture<CallOffApi>;

public static class Http
{
    public static async Task<JsonNode> Json(this HttpResponseMessage response)
    {
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, $"{(int)response.StatusCode}: {text}");
        return JsonNode.Parse(text)!;
    }

    /// <summary>
    /// The body of any answer, successful or not.
    /// </summary>
    public static async Task<JsonNode> Body(this HttpResponseMessage response) =>
        JsonNode.Parse(await response.Content.ReadAsStringAsync())!;

    public static async Task<JsonNode> GetJson(this HttpClient client, string url) => await (await client.GetAsync(url)).Json();

    /// <summary>
    /// A PUBLISHED call-off for company 1 and agreement 31, with the given requirements; returns its id.
    /// </summary>
    public static async Task<string> CreateCallOff(this HttpClient client, string status = "1", int company = 1, int agreement = 31,
        JsonArray? requirements = null)
    {
        var response = await client.PostAsJsonAsync("callOff/Create", new JsonObject
        {
            ["limeCompanyId"] = company,
            ["limeCompanyName"] = "Acme Consulting AB",
            ["limeAgreementId"] = agreement,
            ["reference"] = "REF-" + Guid.NewGuid().ToString("N")[..8],
            ["status"] = int.Parse(status),
            ["location"] = "Stockholm",
            ["consultantRequirements"] = requirements ?? new JsonArray()
        });
        return (string)(await response.Json())["id"]!;
    }
}
