/*
 * Checks the endpoints that read the CRM through the test services. It covers company search by
 * name or registration number, reading a company together with its call-off ids, and listing or
 * reading agreements.
 */
using System.Net;

namespace CallOff.Tests;

[Collection(nameof(CallOffApi))]
public class CrmTests(CallOffApi api)
{
    [Fact]
    public async Task CompaniesAreFoundByNameOrRegistrationNumberAndReadWithTheirCallOffs()
    {
        var client = api.UnitManager();
        // The lower-case "acme" finds both Acme companies in this order, so the name search
        // ignores case.
        var byName = await client.GetJson("search/companies?searchQuery=acme");
        Assert.Equal(["Acme Consulting AB", "Acme Logistics AB"], byName.AsArray().Select(c => (string)c!["companyName"]!));
        var byNumber = await client.GetJson("search/companies?searchQuery=556000-2222");
        Assert.Equal(2, (int)Assert.Single(byNumber.AsArray())!["companyId"]!);

        // A call-off created for company 1 must then appear among the ids in that company's
        // calloff-relations.
        var calloff = await api.BidManager().CreateCallOff(company: 1);
        var company = await client.GetJson("company/Get?id=1");
        Assert.Equal("Acme Consulting AB", (string)company["name"]!);
        Assert.Equal("active", (string)company["status"]!);
        Assert.Contains(company["calloff-relations"]!.AsArray(), id => (string)id! == calloff);

        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("company/Get?id=999")).StatusCode);
    }

    [Fact]
    public async Task AgreementsAreListedForACompanyAndReadById()
    {
        var client = api.UnitManager();
        var options = (await client.GetJson("agreement/list-agreements?companyLimeId=1")).AsArray();
        Assert.Equal([31, 32], options.Select(o => (int)o!["id"]!));
        var main = options[0]!;
        Assert.Equal("Anna Andersson", (string)main["person"]!["name"]!);
        Assert.Equal("carl.carlsson@calloff.example", (string)main["coworker"]!["email"]!);
        Assert.Equal("Main framework agreement", (string)main["comment"]!);

        // Agreement 32's start date does not parse: the widest start and a warning in the comment.
        var unparsable = options[1]!;
        Assert.Null(unparsable["person"]);
        Assert.Equal(DateTime.MinValue, (DateTime)unparsable["startDate"]!);
        Assert.StartsWith("WARNING! Parsing failure of agreement #32.\n\nStart date missing", (string)unparsable["comment"]!);

        // The serviceArea filter "engineer" keeps only agreement 32 of company 1.
        var narrowed = await client.GetJson("agreement/list-agreements?companyLimeId=1&serviceArea=engineer");
        Assert.Equal(32, (int)Assert.Single(narrowed.AsArray())!["id"]!);

        var agreement = await client.GetJson("agreement/agreement?id=31");
        // Read by id, company is the bare company id 1 and servicearea is a plain string.
        Assert.Equal(1, (int)agreement["company"]!);
        Assert.Equal("IT consulting", (string)agreement["servicearea"]!);
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("agreement/agreement?id=999")).StatusCode);
    }
}
