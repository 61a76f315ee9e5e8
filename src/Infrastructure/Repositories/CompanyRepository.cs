/*
 * Finds the ids of call-offs tied to a CRM company id; an id with no call-offs gives an empty
 * list.
 */
using Application.Interfaces.Company;
using Infrastructure.Persistence;
using Microsoft.EntityFrameworkCore;

namespace Infrastructure.Repositories;

public class CompanyRepository(CallOffDbContext context) : ICompanyRepository
{
    public Task<List<Guid>> GetCalloffRelationsAsync(int companyLimeId) =>
        context.Calloffs.Where(calloff => calloff.LimeCompanyId == companyLimeId).Select(calloff => calloff.Id).ToListAsync();
}
