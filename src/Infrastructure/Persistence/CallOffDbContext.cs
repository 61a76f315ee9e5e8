using Domain.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Infrastructure.Persistence;

/// <summary>
/// Tables and columns carry the names of the sets and properties below; the schema itself comes
/// from the SQL scripts that DBVersionManager applies.
/// </summary>
public class CallOffDbContext(DbContextOptions<CallOffDbContext> options) : DbContext(options)
{
    public DbSet<Calloff> Calloffs => Set<Calloff>();
    public DbSet<CalloffFileContribution> CalloffFileContributions => Set<CalloffFileContribution>();
    public DbSet<Attachment> Attachments => Set<Attachment>();
    public DbSet<ConsultantRequirement> ConsultantRequirements => Set<ConsultantRequirement>();
    public DbSet<RoleType> RoleTypes => Set<RoleType>();
    public DbSet<CompetenceType> CompetenceTypes => Set<CompetenceType>();

    protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
    {
        // Dates arrive with any Kind; timestamptz takes only UTC, so local times are converted and
        // unspecified ones are read as UTC.
        configurationBuilder.Properties<DateTime>().HaveConversion<UtcDateTimeConverter>();
        configurationBuilder.Properties<DateTime?>().HaveConversion<UtcDateTimeConverter>();
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<CalloffFileContribution>().HasMany(c => c.Files).WithOne().HasForeignKey(a => a.ContributionId);
    }

    private class UtcDateTimeConverter() : ValueConverter<DateTime, DateTime>(
        value => value.Kind == DateTimeKind.Local ? value.ToUniversalTime() : DateTime.SpecifyKind(value, DateTimeKind.Utc),
        value => DateTime.SpecifyKind(value, DateTimeKind.Utc));
}
