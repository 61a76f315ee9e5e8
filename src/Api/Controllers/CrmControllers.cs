/*
 * Read-only endpoints over CRM data, each delegated to its service: a company by its integer id,
 * company options for a search box, and agreements.
 */
using Application.Constants;
using Application.Interfaces;
using Application.Interfaces.Company;
using Application.Models.AgreementDto;
using Application.Models.CompanyDTO;
using Microsoft.AspNetCore.Mvc;

namespace Api.Controllers;

[Route(ApiRoutes.Company)]
public class CompanyController(ICompanyService companyService) : ApiControllerBase
{
    [HttpGet(ApiEndpoints.Get)]
    public async Task<IActionResult> Get(int id) => Answer(await companyService.GetByIdAsync(id));
}

[Route(ApiRoutes.Search)]
public class SearchController(ICompanyService companyService) : ApiControllerBase
{
    /// <summary>
    /// When searchQuery is absent from the query string, the empty default is passed on to the
    /// service.
    /// </summary>
    [HttpGet(ApiEndpoints.SearchCompanies)]
    public Task<List<SelectCompanyOptionDto>> Companies(string searchQuery = "") =>
        companyService.GetSelectCompanyOptionsAsync(searchQuery);
}

[Route(ApiRoutes.Agreement)]
public class AgreementController(IAgreementService agreementService) : ApiControllerBase
{
    [HttpGet(ApiEndpoints.GetAgreement)]
    public async Task<IActionResult> GetAgreement(int id) => Answer(await agreementService.GetAgreement(id));

    /// <summary>
    /// AgreementQueryRequest is bound from the query string, and the options list is returned as is
    /// with 200.
    /// </summary>
    [HttpGet(ApiEndpoints.ListAgreements)]
    public Task<List<SelectAgreementOptionDto>> ListAgreements([FromQuery] AgreementQueryRequest request) =>
        agreementService.GetSelectOptionsAsync(request);
}
