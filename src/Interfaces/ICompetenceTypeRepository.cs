/*
 * Entity-level store for competence types: create and delete report a SaveStatus, and lookup by
 * Guid returns a service response.
 */
using Domain.Entities;
using Domain.Entities.Shared;

namespace Application.Interfaces;

public interface ICompetenceTypeRepository
{
    Task<SaveStatus> CreateAsync(CompetenceType entity);
    
    Task<SaveStatus> DeleteByIdAsync(Guid id);

    Task<List<CompetenceType>> GetAllAsync();

    Task<IServiceResponse <CompetenceType>> GetByIdAsync(Guid id);
}
