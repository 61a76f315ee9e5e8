/*
 * Reads and writes single consultant requirements. Reads include the role and competence, and each
 * write passes through LinkTypes, which CallOffRepository also uses for requirements saved with a
 * call-off.
 */
using System.Net;
using Application.Interfaces;
using Application.Interfaces.CallOff;
using Application.Services;
using BlazorBootstrap;
using Domain.Entities;
using Domain.Entities.Shared;
using Infrastructure.Persistence;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

public class ConsultantRequirementRepository(CallOffDbContext context) : RepositoryBase(context), IConsultantRequirementRepository
{
    private IQueryable<ConsultantRequirement> WithTypes() =>
        Context.ConsultantRequirements.AsNoTracking().Include(r => r.Role).Include(r => r.Competence);

    public async Task<IServiceResponse<ConsultantRequirement>> GetAsyncById(Guid consultantRequirementId)
    {
        // A missing id gives NotFound with a null value.
        var requirement = await WithTypes().FirstOrDefaultAsync(r => r.Id == consultantRequirementId);
        return new ServiceResponse<ConsultantRequirement>(requirement is null ? HttpStatusCode.NotFound : HttpStatusCode.OK, requirement);
    }

    /// <summary>
    /// Sorts by Id when no column is named.
    /// </summary>
    public Task<List<ConsultantRequirement>> GetAllPagedAsyncBy(string sortString, SortDirection sortDirection, int pageNumber, int pageSize) =>
        Page(WithTypes(), sortString, sortDirection, pageNumber, pageSize, "Id").ToListAsync();

    public Task<int> GetTotalCount() => Context.ConsultantRequirements.CountAsync();

    public Task<SaveStatus> Create(ConsultantRequirement consultantRequirement)
    {
        // An empty Id lets EF generate a new key on Add.
        consultantRequirement.Id = Guid.Empty;
        LinkTypes(consultantRequirement);
        return AddAsync(consultantRequirement);
    }

    public async Task<SaveStatus> Update(ConsultantRequirement consultantRequirement)
    {
        // FindAsync returns a tracked row, so the values set below become an update of only the
        // changed columns.
        var existing = await Context.ConsultantRequirements.FindAsync(consultantRequirement.Id);
        if (existing is null) return NotFound(consultantRequirement.Id);
        LinkTypes(consultantRequirement);
        // The DTO carries no calloff, so the requirement stays with the calloff it belongs to.
        consultantRequirement.CalloffId = existing.CalloffId;
        // SetValues copies the scalar properties onto the tracked row; the cleared navigations are
        // not copied.
        Context.Entry(existing).CurrentValues.SetValues(consultantRequirement);
        return await SaveAsync(existing.Id);
    }

    public Task<SaveStatus> Delete(Guid consultantRequirementId) => DeleteAsync<ConsultantRequirement>(consultantRequirementId);

    /// <summary>
    /// Role and competence refer to existing rows by id; they are never inserted through a requirement.
    /// </summary>
    internal static void LinkTypes(ConsultantRequirement requirement)
    {
        // Example: Role { Id = R, Role = "Dev" } becomes RoleId = R with Role = null, so the name
        // is ignored, and a null Role clears RoleId.
        requirement.RoleId = requirement.Role?.Id;
        requirement.CompetenceId = requirement.Competence?.Id;
        requirement.Role = null;
        requirement.Competence = null;
    }
}
