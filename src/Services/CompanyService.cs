/*
 * Builds company views from Lime data and local call-off relations. GetByIdAsync starts the Lime
 * fetch and the repository query together, awaits both and joins them into one CompanyDto. Lime
 * HTTP failures become status-only responses. GetSelectCompanyOptionsAsync maps the results of a
 * free-text company search to dropdown options.
 */
using System.Net;
using Application.Interfaces;
using Application.Interfaces.Company;
using Application.Interfaces.Lime;
using Application.Models.CompanyDTO;
using Application.Models.LimeModells.Query;
using AutoMapper;

namespace Application.Services;

public class CompanyService : ICompanyService
{
    private readonly IMapper _mapper;
    private readonly ICompanyRepository _companyRepository;
    private readonly ILimeCompanyService _limeCompanyService;
    private readonly ILimeQueryService _limeQueryService;
    public CompanyService(IMapper mapper, ICompanyRepository companyRepository,ILimeCompanyService limeCompanyService, ILimeQueryService limeQueryService)
    {
        _mapper = mapper;
        _companyRepository = companyRepository;
        _limeCompanyService = limeCompanyService;
        _limeQueryService = limeQueryService;
    }
    public async Task<IServiceResponse<CompanyDto>> GetByIdAsync(int companyLimeId)
    {
        try
        {
            // Both tasks start before either is awaited, so the Lime call and the repository query
            // run at the same time.
            var companyDataFromLimeTask = GetLimeData(companyLimeId);
            var getCallOffRelationsTask = _companyRepository.GetCalloffRelationsAsync(companyLimeId);
        
            var company = await companyDataFromLimeTask;
            // The relations from the local repository are put onto the DTO that was mapped from
            // Lime, so CalloffRelations does not depend on the Lime data.
            company.CalloffRelations = await getCallOffRelationsTask;
        
            return new ServiceResponse<CompanyDto>(HttpStatusCode.OK, company);
        }
        catch (HttpRequestException ex)
        {
            // Only HttpRequestException is caught; an exception from the repository task reaches
            // the caller.
            return new ServiceResponse<CompanyDto>(ex.StatusCode ?? HttpStatusCode.InternalServerError, null);
        }
    }
    
    private async Task<CompanyDto> GetLimeData(int companyLimeId)
    {

        var limeCompany = await _limeCompanyService.GetByIdAsync(companyLimeId);

        return _mapper.Map<CompanyDto>(limeCompany);
    }

    /// <summary>
    /// The search text goes to the Lime query service as it is, and every match is mapped to an
    /// option.
    /// </summary>
    public async Task<List<SelectCompanyOptionDto>> GetSelectCompanyOptionsAsync(string searchQuery)
    {
        List<LimeCompanyObject> limeOptions = await _limeQueryService.QueryCompany(searchQuery);

        return _mapper.Map<List<SelectCompanyOptionDto>>(limeOptions);
    }

    
}
