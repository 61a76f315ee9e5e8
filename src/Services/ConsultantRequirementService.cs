/*
 * Translates between consultant requirement DTOs and domain entities around a repository, using
 * AutoMapper in both directions. Writes map the incoming DTO to a ConsultantRequirement, hand it
 * to the repository and map the repository's save result back to a SaveResultDto. Reads map
 * entities out to DTOs. The service keeps no state beyond its two injected dependencies.
 */
using Application.Interfaces;
using Application.Interfaces.CallOff;
using Application.Models;
using Application.Models.CallOffDto;
using AutoMapper;
using Domain.Entities;
using Domain.Entities.Shared;

namespace Application.Services;

public class ConsultantRequirementService : IConsultantRequirementService
{
    private IConsultantRequirementRepository _consultantRequirementRepository;
    private IMapper _mapper;

    public ConsultantRequirementService(IConsultantRequirementRepository consultantRequirementRepository, IMapper mapper)
    {
        _consultantRequirementRepository = consultantRequirementRepository;
        _mapper = mapper;
    }
    
    /// <summary>
    /// Maps the DTO to an entity, lets the repository create it, then maps the repository's save
    /// result back for the caller.
    /// </summary>
    public async Task<SaveResultDto> CreateAsync(ConsultantRequirementDto consultantRequirementDto)
    {
        var consultantRequirement = _mapper.Map<ConsultantRequirement>(consultantRequirementDto);
        var saveResult = await _consultantRequirementRepository.Create(consultantRequirement);
        var saveResultDto = _mapper.Map<SaveResultDto>(saveResult);
        return saveResultDto;
    }

    public async Task<SaveResultDto> DeleteAsync(Guid consultantRequirementId)
    {
        var saveResult = await _consultantRequirementRepository.Delete(consultantRequirementId);
        var saveResultDto = _mapper.Map<SaveResultDto>(saveResult);
        return saveResultDto;
    }

    public async Task<ClientPagingResponse<ConsultantRequirementDto>> GetAllPagedAsyncBy(ClientPagingRequest request)
    {
        // Paging and sorting are done by the repository; the request's sort and page fields are
        // passed through unchanged.
        var list = await _consultantRequirementRepository.GetAllPagedAsyncBy(request.SortString, request.SortDirection, request.PageNumber, request.PageSize);
        var mapped = _mapper.Map<List<ConsultantRequirementDto>>(list);

        // TotalCount is the total across all pages; a page of 10 out of 57 rows reports 57.
        var response = new ClientPagingResponse<ConsultantRequirementDto>
        {
            Data = mapped,
            TotalCount = await _consultantRequirementRepository.GetTotalCount()
        };
        
        return response;
    }

    public async Task<IServiceResponse<ConsultantRequirementDto>> GetAsyncById(Guid consultantRequirementId)
    {
        var result = await _consultantRequirementRepository.GetAsyncById(consultantRequirementId);
        ConsultantRequirementDto? response = null;

        // The repository's status code is passed on as it is. When no entity is found, the
        // response carries that status with a null Value instead of throwing.
        if (result.Value is not null)
        {
            response = _mapper.Map<ConsultantRequirementDto>(result.Value);
        }

        return new ServiceResponse<ConsultantRequirementDto>(result.StatusCode, response);

    }

    /// <summary>
    /// Same map, save and map-back sequence as CreateAsync, but through the repository's Update.
    /// </summary>
    public async Task<SaveResultDto> UpdateAsync(ConsultantRequirementDto consultantRequirementDto)
    {
        var consultantRequirement = _mapper.Map<ConsultantRequirement>(consultantRequirementDto);
        var saveResult = await _consultantRequirementRepository.Update(consultantRequirement);
        var saveResultDto = _mapper.Map<SaveResultDto>(saveResult);
        return saveResultDto;
    }

}
