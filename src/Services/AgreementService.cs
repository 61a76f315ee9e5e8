/*
 * Reads agreement data from the Lime services and maps it into application DTOs with AutoMapper.
 * GetAgreement fetches a single agreement through the agreement service and turns HTTP failures
 * into a status-only response. GetSelectOptionsAsync runs a query through the query service and
 * maps the matches to dropdown options.
 */
using System.Net;
using Application.Interfaces;
using Application.Interfaces.Lime;
using Application.Models.AgreementDto;
using Application.Models.CompanyDTO;
using Application.Models.LimeModells.Query;
using AutoMapper;

namespace Application.Services;

public class AgreementService : IAgreementService
{
    private readonly IMapper _mapper;
    private readonly ILimeAgreementService _limeAgreementService;
    private readonly ILimeQueryService _limeQueryService;
    public AgreementService(IMapper mapper, ILimeAgreementService limeAgreementService, ILimeQueryService limeQueryService)
    {
        _mapper = mapper;
        _limeAgreementService = limeAgreementService;
        _limeQueryService = limeQueryService;
    }
    
    /// <summary>
    /// Always produces a response object: a failed HTTP call becomes a response with that call's
    /// status and no data, not an exception.
    /// </summary>
    public async Task<IServiceResponse<AgreementDTO>> GetAgreement(int agreementId)
    {
        try
        {
            AgreementDTO agreementDto = await GetLimeData(agreementId);
            
            return new ServiceResponse<AgreementDTO>(HttpStatusCode.OK, agreementDto);
        }
        catch (HttpRequestException ex)
        {
            // A HttpRequestException with no status code, such as a connection failure, is
            // reported as 500.
            return new ServiceResponse<AgreementDTO>(ex.StatusCode ?? HttpStatusCode.InternalServerError, null);
        }
    }
    
    /// <summary>
    /// Failures here are not caught, so they reach the caller; CallOffService.GetAsyncBy relies on
    /// this method to build agreement descriptions.
    /// </summary>
    public async Task<List<SelectAgreementOptionDto>> GetSelectOptionsAsync(AgreementQueryRequest request)
    {
        List<LimeAgreementObject> limeOptions = await _limeQueryService.QueryAgreement(request);

        return _mapper.Map<List<SelectAgreementOptionDto>>(limeOptions);
    }

    /// <summary>
    /// The fetch happens before the mapping, so any HttpRequestException from the Lime call is
    /// handled by GetAgreement's catch.
    /// </summary>
    private async Task<AgreementDTO> GetLimeData(int agreementId)
    {
        var limeAgreement = await _limeAgreementService.GetAgreementAsync(agreementId);
        
        return _mapper.Map<AgreementDTO>(limeAgreement);
    }
    
}
