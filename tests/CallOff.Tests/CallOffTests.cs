using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;

namespace CallOff.Tests;

[Collection(nameof(CallOffApi))]
public class CallOffTests(CallOffApi api)
{
    /// <summary>
    /// Creates a new role type and a new competence type and returns a one-element requirements
    /// array that refers to them by the ids the server returned; both the call-off test and the
    /// consultantReq test send it as it stands.
    /// </summary>
    private static async Task<JsonArray> Requirements(HttpClient client)
    {
        var role = await (await client.PostAsJsonAsync("roletype/Create", new { role = "Architect" })).Json();
        var competence = await (await client.PostAsJsonAsync("compentencetype/Create", new { competence = "Kubernetes" })).Json();
        return [new JsonObject
        {
            ["role"] = new JsonObject { ["id"] = (string)role["id"]!, ["role"] = "Architect" },
            ["competence"] = new JsonObject { ["id"] = (string)competence["id"]!, ["competence"] = "Kubernetes" },
            ["text"] = "Leads the design", ["experience"] = 5, ["mandatory"] = true
        }];
    }

    [Fact]
    public async Task BidManagerCreatesReadsListsUpdatesAndDeletesACallOff()
    {
        var client = api.BidManager();
        // The default status "1" makes the call-off PUBLISHED, which the status assertion below
        // reads back as 1.
        var id = await client.CreateCallOff(requirements: await Requirements(client));

        var calloff = await client.GetJson($"callOff/Get?id={id}");
        Assert.Equal(id, (string)calloff["id"]!);
        Assert.Equal(1, (int)calloff["status"]!);
        var requirement = calloff["consultantRequirements"]![0]!;
        Assert.Equal("Architect", (string)requirement["role"]!["role"]!);
        Assert.Equal("Kubernetes", (string)requirement["competence"]!["competence"]!);

        // With pageSize=1000 and newest first by Created, the new call-off is on the first page
        // even when other tests have added records.
        var page = await client.GetJson("callOff/GetPagedCallOff?pageSize=1000&sortString=Created&sortDirection=Descending");
        Assert.Contains(page["data"]!.AsArray(), c => (string)c!["id"]! == id);
        Assert.True((int)page["totalCount"]! >= 1);

        // The copy just read is sent back as the update. Status 2 is the IN_PROGRESS of the later
        // error message, and the split deadline fields are removed so that the request carries
        // only the combined deadline.
        calloff["status"] = 2;
        calloff["notes"] = "Now in progress";
        calloff["deadline"] = "2030-01-01T12:00:00Z";
        calloff.AsObject().Remove("deadlineDate");
        calloff.AsObject().Remove("deadlineTime");
        Assert.Equal(HttpStatusCode.OK, (await client.PutAsJsonAsync("callOff/Update", calloff)).StatusCode);
        var updated = await client.GetJson($"callOff/Get?id={id}");
        Assert.Equal("Now in progress", (string)updated["notes"]!);
        Assert.Equal("2030-01-01T12:00:00Z", (string)updated["deadline"]!);
        Assert.Single(updated["consultantRequirements"]!.AsArray());

        // Moving from 2 to 4 must be refused with 400; the message names both states, so 4 is WON.
        updated["status"] = 4;
        var illegal = await client.PutAsJsonAsync("callOff/Update", updated);
        Assert.Equal(HttpStatusCode.BadRequest, illegal.StatusCode);
        Assert.Contains("from IN_PROGRESS to WON", await illegal.Content.ReadAsStringAsync());

        // After deletion a read gives 404, while a second delete gives 400, not 404.
        Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"callOff/Delete?id={id}")).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"callOff/Get?id={id}")).StatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await client.DeleteAsync($"callOff/Delete?id={id}")).StatusCode);
    }

    [Fact]
    public async Task UnitManagerSeesNoDraftsMayNotChangeForbiddenFieldsAndAddsOwnCv()
    {
        var bidManager = api.BidManager();
        // Status "0" creates a draft, which must not appear in a unit manager's list.
        var draft = await bidManager.CreateCallOff(status: "0");
        var published = await bidManager.CreateCallOff();
        var unitManager = api.UnitManager();

        var page = await unitManager.GetJson("callOff/GetPagedCallOff?pageSize=1000");
        var ids = page["data"]!.AsArray().Select(c => (string)c!["id"]!).ToList();
        Assert.Contains(published, ids);
        Assert.DoesNotContain(draft, ids);
        // Besides the two ids, every call-off a unit manager sees must have a status other than 0.
        Assert.All(page["data"]!.AsArray(), c => Assert.NotEqual(0, (int)c!["status"]!));

        var calloff = await unitManager.GetJson($"callOff/Get?id={published}");
        calloff["reference"] = "Changed by a unit manager";
        // Reference may not be changed by a unit manager: the update is refused with 403 and the
        // body's forbiddenProperties lists exactly that one property.
        var forbidden = await unitManager.PutAsJsonAsync("callOff/Update", calloff);
        Assert.Equal(HttpStatusCode.Forbidden, forbidden.StatusCode);
        Assert.Equal(["Reference"], (await forbidden.Body())["forbiddenProperties"]!.AsArray().Select(p => (string)p!));

        // The call-off is read again so that the next update starts from the unchanged record, not
        // the copy with the altered reference.
        calloff = await unitManager.GetJson($"callOff/Get?id={published}");
        // The contribution is sent with an empty authorEmail and a file marked selected; the
        // assertions below show that the server sets the author from the signed-in user and stores
        // the file unselected.
        calloff["cvContributions"] = new JsonArray(new JsonObject
        {
            ["authorEmail"] = "", ["notes"] = "My consultant",
            ["files"] = new JsonArray(new JsonObject { ["type"] = 0, ["fileName"] = "cv.pdf", ["selected"] = true })
        });
        Assert.Equal(HttpStatusCode.OK, (await unitManager.PutAsJsonAsync("callOff/Update", calloff)).StatusCode);
        var saved = await unitManager.GetJson($"callOff/Get?id={published}");
        // Saving a CV on the published call-off (status 1) leaves it at status 2.
        Assert.Equal(2, (int)saved["status"]!);
        var cv = saved["cvContributions"]![0]!;
        Assert.Equal("unit.manager@calloff.example", (string)cv["authorEmail"]!);
        // The author name joins the GivenName and Surname headers that As sets: the part of the
        // e-mail before @, then Tester.
        Assert.Equal("unit.manager Tester", (string)cv["authorName"]!);
        Assert.False((bool)cv["files"]![0]!["selected"]!);

        // Another unit manager may not remove the first one's contribution.
        var other = api.UnitManager("other.manager@calloff.example");
        // Emptying the list would drop the first manager's contribution, so the 403 body names
        // CvContributions.
        saved["cvContributions"] = new JsonArray();
        var removal = await other.PutAsJsonAsync("callOff/Update", saved);
        Assert.Equal(HttpStatusCode.Forbidden, removal.StatusCode);
        Assert.Contains("CvContributions", await removal.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task CreateRulesAndRolesAreEnforced()
    {
        var client = api.BidManager();
        // Status 3, SUBMITTED according to the message, is refused as an initial status.
        var submitted = await client.PostAsJsonAsync("callOff/Create", new { limeCompanyName = "Acme", limeAgreementId = 31, reference = "R", status = 3 });
        Assert.Equal(HttpStatusCode.BadRequest, submitted.StatusCode);
        Assert.Contains("Illegal initial status: SUBMITTED", await submitted.Content.ReadAsStringAsync());

        var contribution = new { authorEmail = "", files = Array.Empty<object>() };
        // Two attachment contributions with the same empty authorEmail count as two sets for one
        // user and are refused.
        var twoSets = await client.PostAsJsonAsync("callOff/Create",
            new { limeCompanyName = "Acme", limeAgreementId = 31, reference = "R", status = 0, attachmentContributions = new[] { contribution, contribution } });
        Assert.Equal(HttpStatusCode.BadRequest, twoSets.StatusCode);
        Assert.Contains("Only one file contribution set per user allowed", await twoSets.Content.ReadAsStringAsync());

        // Agreement id 0 is refused with the agreement message before anything else is checked.
        var invalid = await client.PostAsJsonAsync("callOff/Create", new { limeAgreementId = 0, status = 0 });
        Assert.Equal(HttpStatusCode.BadRequest, invalid.StatusCode);
        Assert.Contains("Please select a valid agreement", await invalid.Content.ReadAsStringAsync());

        Assert.Equal(HttpStatusCode.Unauthorized, (await api.As("nobody").GetAsync("callOff/GetPagedCallOff")).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await api.UnitManager().PostAsJsonAsync("callOff/Create", new { })).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await api.As("guest@x", "Guest").GetAsync("callOff/GetPagedCallOff")).StatusCode);
    }

    [Fact]
    public async Task ACallOffCarriesTheAgreementDescriptionOnlyForASingleMatch()
    {
        var client = api.BidManager();
        var single = await client.GetJson($"callOff/Get?id={await client.CreateCallOff(company: 1, agreement: 31)}");
        // Company 1 with agreement 31 has exactly one match, whose description joins its type,
        // service area, contact and coworker with "|".
        Assert.Equal("Type: framework.|Service Area: IT consulting.|Contact: Anna Andersson.|Coworker: Carl Carlsson.",
            (string)single["limeAgreementDescription"]!);

        // Agreement ids 3 and 33 both contain "3".
        var several = await client.GetJson($"callOff/Get?id={await client.CreateCallOff(company: 2, agreement: 3)}");
        Assert.Null(several["limeAgreementDescription"]);
    }

    [Fact]
    public async Task RoleTypesCompetenceTypesAndRequirementsGoThroughTheirLifecycle()
    {
        var client = api.BidManager();
        // The same round of create, read, list, delete, read again and delete again runs over both
        // routes, each body using its own field name.
        foreach (var (route, field) in new[] { ("roletype", "role"), ("compentencetype", "competence") })
        {
            var created = await (await client.PostAsJsonAsync($"{route}/Create", new JsonObject { [field] = "Tester" })).Json();
            var id = (string)created["id"]!;
            Assert.Equal("Tester", (string)(await client.GetJson($"{route}/Get?id={id}"))[field]!);
            Assert.Contains((await client.GetJson($"{route}/List")).AsArray(), t => (string)t!["id"]! == id);
            Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"{route}/Delete?id={id}")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"{route}/Get?id={id}")).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await client.DeleteAsync($"{route}/Delete?id={id}")).StatusCode);
        }

        // The requirement built for call-offs is reused as a stand-alone consultantReq, and its
        // role id is kept for the checks below.
        var requirement = (await Requirements(client))[0]!.AsObject();
        var roleId = (string)requirement["role"]!["id"]!;
        var saved = await (await client.PostAsJsonAsync("consultantReq/Create", requirement)).Json();
        var requirementId = (string)saved["id"]!;
        var read = await client.GetJson($"consultantReq/Get?id={requirementId}");
        Assert.Equal(roleId, (string)read["role"]!["id"]!);
        // Assert.Single shows the role type is listed once, so saving the requirement referred to
        // the existing type rather than adding a new one.
        Assert.Single((await client.GetJson("roletype/List")).AsArray(), t => (string)t!["id"]! == roleId);

        read["text"] = "Reviews the design";
        // Setting competence to null and reading it back as null shows that an update can clear a
        // reference.
        read["competence"] = null;
        Assert.Equal(HttpStatusCode.OK, (await client.PutAsJsonAsync("consultantReq/Update", read)).StatusCode);
        var updated = await client.GetJson($"consultantReq/Get?id={requirementId}");
        Assert.Equal("Reviews the design", (string)updated["text"]!);
        Assert.Null(updated["competence"]);

        // A second requirement makes the list hold more than one; with pageSize=1, totalCount must
        // still equal the number of rows on the 1000-row page.
        await client.PostAsJsonAsync("consultantReq/Create", requirement);
        var page = await client.GetJson("consultantReq/List?pageSize=1000");
        Assert.Contains(page["data"]!.AsArray(), r => (string)r!["id"]! == requirementId);
        Assert.Equal(page["data"]!.AsArray().Count, (int)(await client.GetJson("consultantReq/List?pageSize=1"))["totalCount"]!);

        Assert.Equal(HttpStatusCode.OK, (await client.DeleteAsync($"consultantReq/Delete?id={requirementId}")).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"consultantReq/Get?id={requirementId}")).StatusCode);
        // Updating with a new, unknown id is refused with 400, as the second delete is.
        read["id"] = Guid.NewGuid();
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PutAsJsonAsync("consultantReq/Update", read)).StatusCode);
    }
}
