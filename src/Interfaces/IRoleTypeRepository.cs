/*
 * Same shape as the competence type repository, for role type entities: SaveStatus writes, a full
 * list and a Guid lookup.
 */
using Domain.Entities;
using Domain.Entities.Shared;

namespace Application.Interfaces;

public interface IRoleTypeRepository
{
    Task<SaveStatus> CreateAsync(RoleType entity);
    
    Task<SaveStatus> DeleteByIdAsync(Guid id);

    Task<List<RoleType>> GetAllAsync();

    Task<IServiceResponse <RoleType>> GetByIdAsync(Guid id);
}
