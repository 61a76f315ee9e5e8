/*
 * Base for the EF Core repositories. It holds the context, turns SaveChanges outcomes into
 * SaveStatus values, and supplies add, delete and paging helpers that expect a Guid key named Id.
 * LookupRepository builds on it for tables without children.
 */
using Domain.Entities.Shared;
using Infrastructure.Persistence;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Infrastructure.Repositories;

/// <summary>
/// Writes report their outcome as a SaveStatus; database errors and missing rows become failures.
/// </summary>
public abstract class RepositoryBase(CallOffDbContext context)
{
    protected CallOffDbContext Context { get; } = context;

    /// <summary>
    /// Failures leave Id empty.
    /// </summary>
    protected static SaveStatus Failure(string message) => new() { Status = Status.Failed, Message = message };

    protected static SaveStatus NotFound(Guid id) => Failure($"No record with id {id}.");

    protected async Task<SaveStatus> SaveAsync(Guid id)
    {
        try
        {
            await Context.SaveChangesAsync();
            return new SaveStatus { Status = Status.Success, Id = id.ToString(), Message = "Saved." };
        }
        catch (Exception e) when (e is DbUpdateException or NpgsqlException)
        {
            // The inner message is preferred because DbUpdateException wraps the database's own
            // error; other exception types still propagate.
            return Failure(e.InnerException?.Message ?? e.Message);
        }
    }

    protected Task<SaveStatus> AddAsync<TEntity>(TEntity entity) where TEntity : class
    {
        Context.Add(entity);
        // The key is read after Add, once EF has generated it; an entity without a Guid Id
        // property fails here.
        return SaveAsync((Guid)Context.Entry(entity).Property("Id").CurrentValue!);
    }

    protected async Task<SaveStatus> DeleteAsync<TEntity>(Guid id) where TEntity : class
    {
        // The row is loaded before removal, so a delete takes two round trips and a missing id
        // returns a failure rather than throwing.
        var entity = await Context.Set<TEntity>().FindAsync(id);
        if (entity is null) return NotFound(id);
        Context.Remove(entity);
        return await SaveAsync(id);
    }

    /// <summary>
    /// Sorts by the named property ("Created" when none is given), then by Id so pages never overlap.
    /// </summary>
    protected static IQueryable<TEntity> Page<TEntity>(IQueryable<TEntity> query, string sortString,
        BlazorBootstrap.SortDirection sortDirection, int pageNumber, int pageSize, string defaultSort) where TEntity : class
    {
        var column = string.IsNullOrEmpty(sortString) ? defaultSort : sortString;
        var sorted = sortDirection == BlazorBootstrap.SortDirection.Descending
            ? query.OrderByDescending(e => EF.Property<object>(e, column))
            : query.OrderBy(e => EF.Property<object>(e, column));
        // Pages count from 1: page 3 with size 20 skips 40 rows and takes 20.
        return sorted.ThenBy(e => EF.Property<Guid>(e, "Id")).Skip((pageNumber - 1) * pageSize).Take(pageSize);
    }
}

/// <summary>
/// Role types and competence types: plain rows with an Id and a name.
/// </summary>
public abstract class LookupRepository<TEntity>(CallOffDbContext context) : RepositoryBase(context) where TEntity : class
{
    public Task<SaveStatus> CreateAsync(TEntity entity) => AddAsync(entity);

    public Task<SaveStatus> DeleteByIdAsync(Guid id) => DeleteAsync<TEntity>(id);

    /// <summary>
    /// Returns the whole table, untracked and unpaged.
    /// </summary>
    public Task<List<TEntity>> GetAllAsync() => Context.Set<TEntity>().AsNoTracking().ToListAsync();

    public async Task<Application.Interfaces.IServiceResponse<TEntity>> GetByIdAsync(Guid id)
    {
        // FindAsync may return an entity the context already tracks, without querying.
        var entity = await Context.Set<TEntity>().FindAsync(id);
        return new Application.Services.ServiceResponse<TEntity>(
            entity is null ? System.Net.HttpStatusCode.NotFound : System.Net.HttpStatusCode.OK, entity);
    }
}
