/*
 * Exposes role types to callers as DTOs, mapping with AutoMapper around a role type repository.
 * Create and delete return the repository's SaveStatus task directly, while reads wrap their
 * mapped results in a ServiceResponse.
 */
using System.Net;
using AutoMapper;
using Domain.Entities;
using Domain.Entities.Shared;
using Application.Interfaces;
using Application.Models.CallOffDto;

namespace Application.Services;

public class RoleTypeService : IRoleTypeService
{
    private readonly IMapper _mapper;
    private readonly IRoleTypeRepository _roleTypeRepository;

    public RoleTypeService(IMapper mapper, IRoleTypeRepository roleTypeRepository)
    {
        _mapper = mapper;
        _roleTypeRepository = roleTypeRepository;
    }
    
    public Task<SaveStatus> CreateAsync(RoleTypeDto roleType)
    {
        var mapped = _mapper.Map<RoleType>(roleType);
        return _roleTypeRepository.CreateAsync(mapped);
    }

    public Task<SaveStatus> DeleteByIdAsync(Guid id)
    {
        return _roleTypeRepository.DeleteByIdAsync(id);
    }

    public async Task<IServiceResponse<List<RoleTypeDto>>> GetAllAsync()
    {
        var result = await _roleTypeRepository.GetAllAsync();
        var mapped = _mapper.Map<List<RoleTypeDto>>(result);
        // The list read always reports HttpStatusCode.OK, including when the repository returns no
        // role types.
        return new ServiceResponse<List<RoleTypeDto>>(HttpStatusCode.OK, mapped);
    }

    public async Task<IServiceResponse<RoleTypeDto>> GetByIdAsync(Guid id)
    {
        var repositoryResult = await _roleTypeRepository.GetByIdAsync(id);
        // Value is mapped without a null check, and the repository's status code is carried over
        // unchanged.
        var mapped = _mapper.Map<RoleTypeDto>(repositoryResult.Value);
        return new ServiceResponse<RoleTypeDto>(repositoryResult.StatusCode, mapped);
    }
}
