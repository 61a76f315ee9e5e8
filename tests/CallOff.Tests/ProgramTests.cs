/*
 * Checks the wiring inside the running program rather than over HTTP, taking services from the
 * fixture's container. The e-mail service must deliver into the fixture's Outbox folder. Database
 * scripts must be recorded once in DBVersions, and a failing script must stop the start. The Lime
 * business service must read a business record and its related records.
 */
using Application.Exceptions;
using Application.Interfaces.Communication;
using Application.Interfaces.Lime;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;

namespace CallOff.Tests;

[Collection(nameof(CallOffApi))]
public class ProgramTests(CallOffApi api)
{
    [Fact]
    public void SentEmailIsDeliveredByTheReplacement()
    {
        using var scope = api.Services.CreateScope();
        // SendEmail is given only a recipient and a subject; the From line checked below is filled
        // in by the service.
        scope.ServiceProvider.GetRequiredService<IEmailService>().SendEmail("someone@calloff.example", "A new call-off");

        var message = File.ReadAllText(Assert.Single(Directory.GetFiles(api.Outbox)));
        Assert.Contains("To: someone@calloff.example", message);
        Assert.Contains("Subject: A new call-off", message);
        Assert.Contains("From: noreply@calloff.local", message);
    }

    [Fact]
    public async Task EachScriptIsAppliedOnceAndAFailingScriptStopsTheStart()
    {
        // Starting the fixture's program and then a second CallOffApi runs the start-up twice
        // against one database, yet CreateTables.sql must be recorded only once.
        api.CreateClient();
        using (var again = new CallOffApi()) again.CreateClient();

        await using (var connection = new NpgsqlConnection(api.Services.GetRequiredService<IConfiguration>().GetConnectionString("CallOff")))
        {
            await connection.OpenAsync();
            var applied = new NpgsqlCommand("""SELECT count(*) FROM "DBVersions" WHERE "Name" = 'CreateTables.sql'""", connection);
            Assert.Equal(1L, await applied.ExecuteScalarAsync());
        }

        var folder = Directory.CreateTempSubdirectory("calloff-scripts").FullName;
        File.WriteAllText(Path.Combine(folder, "900.Broken.sql"), "SELECT * FROM no_such_table");
        using var broken = new CallOffApi();
        // Settings must be set before CreateClient, since ConfigureWebHost reads them only when
        // the host is built; the start then throws either a DBVersionException or an exception
        // wrapping one.
        broken.Settings["Database:ScriptsFolder"] = folder;
        var failure = Assert.ThrowsAny<Exception>(() => broken.CreateClient());
        var versionFailure = failure as DBVersionException ?? Assert.IsType<DBVersionException>(failure.InnerException);
        Assert.Contains("Broken.sql", versionFailure.Message);
        Assert.IsType<PostgresException>(versionFailure.InnerException);
    }

    [Fact]
    public async Task BusinessServiceReadsTheCrm()
    {
        using var scope = api.Services.CreateScope();
        var business = scope.ServiceProvider.GetRequiredService<ILimeBusinessService>();

        // Business 41 is the record whose related company, coworkers, person and single document,
        // id 51, the following calls read.
        Assert.Equal("Data platform team", (await business.GetByIdAsync(41)).Name);
        Assert.Contains((await business.GetAsync()).Embedded!.Limeobjects, b => b.Id == 41);
        Assert.Equal("Acme Consulting AB", (await business.GetRelatedCompanyAsync(41)).name);
        Assert.Equal("Carl Carlsson", (await business.GetRelatedCoworkerAsync(41)).Name);
        Assert.Equal("Dina Dahl", (await business.GetRelatedSecondaryCoworkerAsync(41)).Name);
        Assert.Equal("Anna Andersson", (await business.GetRelatedPersonAsync(41)).Name);
        Assert.Equal(51, Assert.Single((await business.GetRelatedDocumentsAsync(41)).Embedded!.Limeobjects).Id);
    }
}
