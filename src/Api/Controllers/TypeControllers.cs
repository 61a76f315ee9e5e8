/*
 * Endpoints for the role and competence lookup lists. The two controllers differ only in their
 * service and DTO: each offers create, list, get and delete but no update, and each result becomes
 * a status through Answer.
 */
using Application.Constants;
using Application.Interfaces;
using Application.Models.CallOffDto;
using Microsoft.AspNetCore.Mvc;

namespace Api.Controllers;

[Route(ApiRoutes.RoleType)]
public class RoleTypeController(IRoleTypeService service) : ApiControllerBase
{
    [HttpPost(ApiEndpoints.Create)]
    public async Task<IActionResult> Create(RoleTypeDto roleType) => Answer(await service.CreateAsync(roleType));

    /// <summary>
    /// Unlike the paged lists of the other controllers, this list goes through Answer, so its
    /// status code comes from the service result.
    /// </summary>
    [HttpGet(ApiEndpoints.List)]
    public async Task<IActionResult> List() => Answer(await service.GetAllAsync());

    [HttpGet(ApiEndpoints.Get)]
    public async Task<IActionResult> Get(Guid id) => Answer(await service.GetByIdAsync(id));

    [HttpDelete(ApiEndpoints.Delete)]
    public async Task<IActionResult> Delete(Guid id) => Answer(await service.DeleteByIdAsync(id));
}

[Route(ApiRoutes.CompetenceType)]
public class CompetenceTypeController(ICompetenceTypeService service) : ApiControllerBase
{
    [HttpPost(ApiEndpoints.Create)]
    public async Task<IActionResult> Create(CompetenceTypeDto competenceType) => Answer(await service.CreateAsync(competenceType));

    [HttpGet(ApiEndpoints.List)]
    public async Task<IActionResult> List() => Answer(await service.GetAllAsync());

    [HttpGet(ApiEndpoints.Get)]
    public async Task<IActionResult> Get(Guid id) => Answer(await service.GetByIdAsync(id));

    [HttpDelete(ApiEndpoints.Delete)]
    public async Task<IActionResult> Delete(Guid id) => Answer(await service.DeleteByIdAsync(id));
}
