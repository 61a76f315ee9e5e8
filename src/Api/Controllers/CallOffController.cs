/*
 * Call-off endpoints, each passing straight to the call-off service. Single reads and writes go
 * through Answer, so their status code comes from the service result; the paged list is returned
 * as is with 200.
 */
using Application.Constants;
using Application.Interfaces.CallOff;
using Application.Models;
using Application.Models.CallOffDto;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Api.Controllers;

[Route(ApiRoutes.CallOff)]
public class CallOffController(ICallOffService callOffService) : ApiControllerBase
{
    [HttpGet(ApiEndpoints.Get)]
    public async Task<IActionResult> Get(Guid id) => Answer(await callOffService.GetAsyncBy(id));

    [HttpGet(ApiEndpoints.GetPagedCallOff)]
    public Task<ClientPagingResponse<CalloffDto>> GetPagedCallOff([FromQuery] ClientPagingRequest request) =>
        callOffService.GetAllPagedAsyncBy(request);

    /// <summary>
    /// This role check adds to the class-wide one, so a caller must pass both. Creating and
    /// deleting are kept to bid managers and super admins; updates are open to every role and are
    /// split by UpdateCallOffAsync.
    /// </summary>
    [HttpPost(ApiEndpoints.Create)]
    [Authorize(Roles = BidManagerOrSuperAdmin)]
    public async Task<IActionResult> Create(CalloffCreateDto callOff) => Answer(await callOffService.CreateAsync(callOff));

    [HttpPut(ApiEndpoints.Update)]
    public Task<IActionResult> Update(CalloffDto callOff) => UpdateCallOffAsync(callOffService, callOff);

    [HttpDelete(ApiEndpoints.Delete)]
    [Authorize(Roles = BidManagerOrSuperAdmin)]
    public async Task<IActionResult> Delete(Guid id) => Answer(await callOffService.DeleteAsync(id));
}
