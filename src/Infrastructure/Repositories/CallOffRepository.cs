/*
 * Reads and writes call-offs with their file contributions, files and consultant requirements
 * through EF Core. Reads use WithChildren and return untracked graphs. Creates and updates first
 * pass the graph through PrepareChildren, which sets ids, creation times and type links, and
 * Update replaces every child row inside a transaction.
 */
using System.Net;
using Application.Constants;
using Application.Interfaces;
using Application.Interfaces.CallOff;
using Application.Services;
using BlazorBootstrap;
using Domain.Entities;
using Domain.Entities.Shared;
using Infrastructure.Persistence;
using Microsoft.EntityFrameworkCore;
using Npgsql;

namespace Infrastructure.Repositories;

public class CallOffRepository(CallOffDbContext context) : RepositoryBase(context), ICallOffRepository
{
    /// <summary>
    /// Children come in a fixed order: contributions by creation, files in the order they were saved.
    /// </summary>
    private IQueryable<Calloff> WithChildren() => Context.Calloffs.AsNoTracking()
        .Include(c => c.FileContributions.OrderBy(f => f.Created).ThenBy(f => f.AuthorEmail).ThenBy(f => f.Type))
        .ThenInclude(f => f.Files.OrderBy(a => a.Created))
        .Include(c => c.ConsultantRequirements.OrderBy(r => r.Id)).ThenInclude(r => r.Role)
        .Include(c => c.ConsultantRequirements).ThenInclude(r => r.Competence)
        .AsSplitQuery();

    public async Task<IServiceResponse<Calloff>> GetAsyncBy(Guid callOffId)
    {
        // A missing call-off gives NotFound with a null value, which controllers pass on as the
        // response status.
        var calloff = await WithChildren().FirstOrDefaultAsync(c => c.Id == callOffId);
        return new ServiceResponse<Calloff>(calloff is null ? HttpStatusCode.NotFound : HttpStatusCode.OK, calloff);
    }

    public Task<List<Calloff>> GetAllPagedAsyncBy(string sortString, SortDirection sortDirection, int pageNumber, int pageSize) =>
        Page(WithChildren(), sortString, sortDirection, pageNumber, pageSize, nameof(Calloff.Created)).ToListAsync();

    public async Task<(List<Calloff> list, int count)> GetAllPagedAsyncByStatus(List<CalloffStatus> status, string sortString,
        SortDirection sortDirection, int pageNumber, int pageSize)
    {
        // Status is stored as short, so the enum values are cast before the Contains comparison.
        var statuses = status.Select(s => (short)s).ToList();
        var filtered = WithChildren().Where(c => statuses.Contains(c.Status));
        var list = await Page(filtered, sortString, sortDirection, pageNumber, pageSize, nameof(Calloff.Created)).ToListAsync();
        // The count runs on the filtered query without paging, giving the pager its total of
        // matches in a second round trip.
        return (list, await filtered.CountAsync());
    }

    public Task<int> GetTotalCount() => Context.Calloffs.CountAsync();

    public Task<SaveStatus> Create(Calloff callOff)
    {
        // An empty Id lets EF generate the key on Add, which AddAsync then returns; Created is
        // always set here and never taken from the caller.
        callOff.Id = Guid.Empty;
        callOff.Created = DateTime.UtcNow;
        PrepareChildren(callOff, []);
        return AddAsync(callOff);
    }

    /// <summary>
    /// Scalar fields are overwritten and all children replaced; file ids stay, and a contribution
    /// keeps its creation time while its author still has one of that type.
    /// </summary>
    public async Task<SaveStatus> Update(Calloff callOff)
    {
        var existing = await Context.Calloffs.AsNoTracking().Include(c => c.FileContributions)
            .FirstOrDefaultAsync(c => c.Id == callOff.Id);
        if (existing is null) return NotFound(callOff.Id);

        try
        {
            await using var transaction = await Context.Database.BeginTransactionAsync();
            // These deletes run at once, outside change tracking. If the save below fails, the
            // transaction is disposed uncommitted and the deletes are rolled back.
            await Context.CalloffFileContributions.Where(f => f.CalloffId == callOff.Id).ExecuteDeleteAsync();
            await Context.ConsultantRequirements.Where(r => r.CalloffId == callOff.Id).ExecuteDeleteAsync();
            callOff.Created = existing.Created;
            PrepareChildren(callOff, existing.FileContributions);
            // Marking the call-off Modified writes every scalar column, while the children are
            // inserted anew.
            Context.Entry(callOff).State = EntityState.Modified;
            Context.AddRange(callOff.FileContributions);
            Context.AddRange(callOff.ConsultantRequirements);
            var status = await SaveAsync(callOff.Id);
            if (status.Status == Status.Success) await transaction.CommitAsync();
            return status;
        }
        catch (NpgsqlException e)
        {
            // Database errors before the save, such as in the deletes, become a failed status;
            // SaveAsync reports its own errors.
            return Failure(e.Message);
        }
    }

    public Task<SaveStatus> Delete(Guid callOffId) => DeleteAsync<Calloff>(callOffId);

    private static void PrepareChildren(Calloff callOff, List<CalloffFileContribution> previous)
    {
        var now = DateTime.UtcNow;
        foreach (var contribution in callOff.FileContributions)
        {
            contribution.Id = Guid.Empty;
            // Example: previous holds a@x with type 1 created at 09:00, so an updated a@x type 1
            // contribution keeps 09:00 while a new b@x type 1 gets now. Contribution ids are
            // reset; file ids are not.
            contribution.Created = previous.FirstOrDefault(p => p.AuthorEmail == contribution.AuthorEmail && p.Type == contribution.Type)?.Created ?? now;
            // Files are read back in the order of these times, so the order given here is kept.
            for (var i = 0; i < contribution.Files.Count; i++)
            {
                // For example, three files get now, now plus 1 µs and now plus 2 µs.
                contribution.Files[i].Created = now.AddMicroseconds(i);
            }
        }

        foreach (var requirement in callOff.ConsultantRequirements)
        {
            // Clearing the role and competence objects makes the save link existing rows instead
            // of inserting them.
            ConsultantRequirementRepository.LinkTypes(requirement);
        }
    }
}
