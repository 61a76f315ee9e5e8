/*
 * Consultant requirement endpoints, open to every role the base class allows. Each call goes to
 * the requirement service, and all but the paged list turn its result into a status code through
 * Answer.
 */
using Application.Constants;
using Application.Interfaces.CallOff;
using Application.Models;
using Application.Models.CallOffDto;
using Microsoft.AspNetCore.Mvc;

namespace Api.Controllers;

[Route(ApiRoutes.ConsultantRequirement)]
public class ConsultantRequirementController(IConsultantRequirementService service) : ApiControllerBase
{
    /// <summary>
    /// The id must bind as a Guid; with ApiController, a malformed id becomes an automatic 400
    /// before the service is called.
    /// </summary>
    [HttpGet(ApiEndpoints.Get)]
    public async Task<IActionResult> Get(Guid id) => Answer(await service.GetAsyncById(id));

    [HttpGet(ApiEndpoints.List)]
    public Task<ClientPagingResponse<ConsultantRequirementDto>> List([FromQuery] ClientPagingRequest request) =>
        service.GetAllPagedAsyncBy(request);

    [HttpPost(ApiEndpoints.Create)]
    public async Task<IActionResult> Create(ConsultantRequirementDto requirement) => Answer(await service.CreateAsync(requirement));

    [HttpPut(ApiEndpoints.Update)]
    public async Task<IActionResult> Update(ConsultantRequirementDto requirement) => Answer(await service.UpdateAsync(requirement));

    [HttpDelete(ApiEndpoints.Delete)]
    public async Task<IActionResult> Delete(Guid id) => Answer(await service.DeleteAsync(id));
}
