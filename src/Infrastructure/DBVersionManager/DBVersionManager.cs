/*
 * Runs once as a hosted service at startup and applies pending SQL scripts over a single Npgsql
 * connection. Each script gets its own transaction, so a failing script leaves the earlier ones
 * applied and stops the rest.
 */
using Application.Exceptions;
using Application.Models.DBVersionManager;
using Npgsql;

namespace Infrastructure.DBVersionManager;

/// <summary>
/// Brings the database up to date when the program starts, before it serves requests: applies each
/// SQL script of the scripts folder not yet recorded in the version table, in file-name order, and
/// records it there in the same transaction.
/// </summary>
public class DBVersionManager(IConfiguration configuration, ILogger<DBVersionManager> logger) : IHostedService
{
    public async Task StartAsync(CancellationToken cancellationToken)
    {
        // The folder is relative to the program's base directory, with a default when
        // configuration names none.
        var folder = Path.Combine(AppContext.BaseDirectory, configuration["Database:ScriptsFolder"] ?? "Infrastructure/Scripts");
        // Ordinal order compares names character by character, so 010_a.sql comes before 02_b.sql
        // and numbered names need equal width. Files are read lazily, as the loop reaches them.
        var scripts = Directory.GetFiles(folder, "*.sql").Order(StringComparer.Ordinal)
            .Select(path => new SqlScript(path, Path.GetFileName(path)) { Contents = File.ReadAllText(path) });

        await using var connection = new NpgsqlConnection(configuration.GetConnectionString("CallOff"));
        await connection.OpenAsync(cancellationToken);
        await new NpgsqlCommand("""CREATE TABLE IF NOT EXISTS "DBVersions" ("Name" text PRIMARY KEY, "Applied" timestamptz NOT NULL DEFAULT now())""",
            connection).ExecuteNonQueryAsync(cancellationToken);

        foreach (var script in scripts)
        {
            await using var transaction = await connection.BeginTransactionAsync(cancellationToken);
            var applied = new NpgsqlCommand("""SELECT count(*) FROM "DBVersions" WHERE "Name" = @name""", connection, transaction);
            applied.Parameters.AddWithValue("name", script.Name);
            // A recorded script is skipped, and its empty transaction is disposed without a
            // commit.
            if ((long)(await applied.ExecuteScalarAsync(cancellationToken))! > 0) continue;

            try
            {
                // The script and its record share the transaction, so a script is recorded only if
                // it ran fully, and an error rolls both back.
                await new NpgsqlCommand(script.Contents, connection, transaction).ExecuteNonQueryAsync(cancellationToken);
                var record = new NpgsqlCommand("""INSERT INTO "DBVersions" ("Name") VALUES (@name)""", connection, transaction);
                record.Parameters.AddWithValue("name", script.Name);
                await record.ExecuteNonQueryAsync(cancellationToken);
                await transaction.CommitAsync(cancellationToken);
                logger.LogInformation("Applied database script {name}", script.Name);
            }
            catch (NpgsqlException e)
            {
                // The wrapped exception ends StartAsync, which makes the host fail to start.
                throw new DBVersionException($"Database script {script.Name} failed.", e);
            }
        }
    }

    public Task StopAsync(CancellationToken cancellationToken) => Task.CompletedTask;
}
