/*
 * DTO-level role type operations. Writes return SaveStatus, and reads come wrapped in a service
 * response with a status code.
 */
using Application.Models.CallOffDto;
using Domain.Entities.Shared;

namespace Application.Interfaces;

public interface IRoleTypeService
{
    Task<SaveStatus> CreateAsync(RoleTypeDto roleType);
    
    Task<SaveStatus> DeleteByIdAsync(Guid id);

    Task<IServiceResponse<List<RoleTypeDto>>> GetAllAsync();

    Task<IServiceResponse <RoleTypeDto>> GetByIdAsync(Guid id);
}
