/*
 * Thin service between competence-type DTOs and their repository, using AutoMapper in both
 * directions. Create and delete return the repository's SaveStatus directly, without awaiting it
 * here. The reads wrap their mapped DTOs in service responses, and a single lookup keeps the
 * repository's status code.
 */
using System.Net;
using Application.Interfaces;
using Application.Models.CallOffDto;
using AutoMapper;
using Domain.Entities;
using Domain.Entities.Shared;

namespace Application.Services;

public class CompetenceTypeService : ICompetenceTypeService
{
    private readonly IMapper _mapper;
    private readonly ICompetenceTypeRepository _competenceTypeRepository; 
    
    public CompetenceTypeService(IMapper mapper, ICompetenceTypeRepository competenceTypeRepository)
    {
        _mapper = mapper;
        _competenceTypeRepository = competenceTypeRepository;
    }
    
    /// <summary>
    /// The task is returned without awaiting, so any repository failure surfaces when the caller
    /// awaits it.
    /// </summary>
    public Task<SaveStatus> CreateAsync(CompetenceTypeDto competenceType)
    {
        CompetenceType entity = _mapper.Map<CompetenceType>(competenceType);
        
        return _competenceTypeRepository.CreateAsync(entity);
    }
    
    public Task<SaveStatus> DeleteByIdAsync(Guid id)
    {
        return _competenceTypeRepository.DeleteByIdAsync(id);
    }


    /// <summary>
    /// Always reports 200, including when the list is empty.
    /// </summary>
    public async Task<IServiceResponse<List<CompetenceTypeDto>>> GetAllAsync()
    {
        var competenceTypes = await _competenceTypeRepository.GetAllAsync();
        
        var competenceTypeDtos = _mapper.Map<List<CompetenceTypeDto>>(competenceTypes);

        
        return new ServiceResponse<List<CompetenceTypeDto>>(HttpStatusCode.OK, competenceTypeDtos);
    }

    public async Task<IServiceResponse<CompetenceTypeDto>> GetByIdAsync(Guid id)
    {
        var competenceType = await _competenceTypeRepository.GetByIdAsync(id);
        // Value is mapped whether or not it was found, and the repository's StatusCode is passed
        // through so that a missing entry is reported by status.
        var dto = _mapper.Map<CompetenceTypeDto>(competenceType.Value);
        
        return new ServiceResponse<CompetenceTypeDto>(competenceType.StatusCode, dto);
    }
}
