/*
 * DTO counterpart of the competence type repository. Writes return SaveStatus directly, while
 * reads, including the full list, come wrapped in a service response.
 */
using Application.Models.CallOffDto;
using Domain.Entities.Shared;

namespace Application.Interfaces;

public interface ICompetenceTypeService
{
    Task<SaveStatus> CreateAsync(CompetenceTypeDto competenceType);
    
    Task<SaveStatus> DeleteByIdAsync(Guid id);

    Task<IServiceResponse<List<CompetenceTypeDto>>> GetAllAsync();

    Task<IServiceResponse <CompetenceTypeDto>> GetByIdAsync(Guid id);
}
