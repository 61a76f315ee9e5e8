// Stand-in for the Lime CRM REST API, which cannot be had here. It serves the records of data.json
// on the paths that the program's Lime services call, and evaluates their queries:
//   limeobject/{type}/                  all records of a type, wrapped as LimeResponseWrapper reads them
//   limeobject/{type}/{id}/             one record (404 when missing)
//   limeobject/{type}/{id}/{relation}/  the record a field of it links to, or the wrapped list of
//                                       records that link to it
//   query/?q={json}                     a LimeQueryWrapper: limetype, filter (AND/OR over "=" and "?"),
//                                       limit and response format; answers {"objects": [...]}
// Every request must carry the API key of appsettings.json in the x-api-key header.
using System.Text.Json.Nodes;

var app = WebApplication.CreateBuilder(args).Build();
var data = JsonNode.Parse(File.ReadAllText(Path.Combine(app.Environment.ContentRootPath, "data.json")))!.AsObject();
// Relations whose name is not the name of the related type.
var relationTypes = new Dictionary<string, string> { ["coworker2"] = "coworker" };

app.Use(async (context, next) =>
{
    if (context.Request.Headers["x-api-key"] != app.Configuration["ApiKey"])
    {
        context.Response.StatusCode = StatusCodes.Status401Unauthorized;
        return;
    }
    await next();
});

int? Id(JsonNode? node) => node is JsonValue value && value.TryGetValue<int>(out var id) ? id : null;
IEnumerable<JsonObject>? Records(string type) => (data[type] as JsonArray)?.OfType<JsonObject>();
JsonObject? Find(string type, int? id) => Records(type)?.FirstOrDefault(record => id != null && Id(record["_id"]) == id);
object Wrap(HttpRequest request, IEnumerable<JsonObject> records) => new
{
    _links = new { self = new { href = request.Path.Value } },
    _embedded = new { limeobjects = records }
};

// An option field ({id, key, text}) reads as its key, any other value as its text.
string? Text(JsonNode? node) => node switch
{
    JsonObject option => (string?)option["key"],
    JsonValue value => value.ToString(),
    _ => null
};

bool? Compare(JsonObject record, string key, string op, JsonNode? expression)
{
    var value = Text(record[key]) ?? "";
    var wanted = Text(expression) ?? "";
    return op switch
    {
        "=" => value.Equals(wanted, StringComparison.OrdinalIgnoreCase),
        "?" => value.Contains(wanted, StringComparison.OrdinalIgnoreCase),
        _ => null
    };
}

bool? Matches(JsonObject record, JsonNode? filter)
{
    if (filter is null) return true;
    var results = filter["exp"]!.AsArray()
        .Select(e => Compare(record, (string)e!["key"]!, (string)e["op"]!, e["exp"])).ToList();
    if (results.Contains(null)) return null;
    return (string?)filter["op"] switch
    {
        "AND" => results.All(result => result == true),
        "OR" => results.Any(result => result == true),
        _ => null
    };
}

// The format's keys pick the record's fields ("id" falls back to the system id "_id"); a nested
// object picks fields of the record that the field links to.
JsonObject Pick(JsonObject record, JsonObject format)
{
    var picked = new JsonObject();
    foreach (var (key, field) in format)
    {
        if (field is JsonObject nested)
        {
            var related = Find(relationTypes.GetValueOrDefault(key, key), Id(record[key]));
            picked[key] = related is null ? null : Pick(related, nested);
        }
        else
        {
            var value = record[key] ?? (key == "id" ? record["_id"] : null);
            picked[key] = value is JsonObject ? Text(value) : value?.DeepClone();
        }
    }
    return picked;
}

app.MapGet("/api/v1/limeobject/{type}/", (HttpRequest request, string type) =>
    Records(type) is { } records ? Results.Json(Wrap(request, records)) : Results.NotFound());

app.MapGet("/api/v1/limeobject/{type}/{id:int}/", (string type, int id) =>
    Find(type, id) is { } record ? Results.Json(record) : Results.NotFound());

app.MapGet("/api/v1/limeobject/{type}/{id:int}/{relation}/", (HttpRequest request, string type, int id, string relation) =>
{
    if (Find(type, id) is not { } record) return Results.NotFound();
    var relatedType = relationTypes.GetValueOrDefault(relation, relation);
    if (record.ContainsKey(relation))
    {
        return Find(relatedType, Id(record[relation])) is { } related ? Results.Json(related) : Results.NotFound();
    }
    return Records(relatedType) is { } records
        ? Results.Json(Wrap(request, records.Where(r => Id(r[type]) == id)))
        : Results.NotFound();
});

app.MapGet("/api/v1/query/", (string q) =>
{
    var query = JsonNode.Parse(q)!;
    if (Records((string?)query["limetype"] ?? "") is not { } records) return Results.BadRequest("Unknown limetype");
    var matches = records.Select(record => (record, match: Matches(record, query["filter"]))).ToList();
    if (matches.Any(m => m.match is null)) return Results.BadRequest("Unknown operator");
    var format = query["responseFormat"]?["object"] as JsonObject;
    return Results.Json(new
    {
        objects = matches.Where(m => m.match == true).Take((int?)query["limit"] ?? int.MaxValue)
            .Select(m => format is null ? m.record : Pick(m.record, format))
    });
});

app.Run();
