using System.Net;
using Application.Constants;
using Application.Interfaces;
using Application.Interfaces.CallOff;
using Application.Models;
using Application.Models.CallOffDto;
using Domain.Entities.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Api.Controllers;

/// <summary>
/// Turns service results into HTTP answers: a service response keeps its status code, a failed
/// save is a 400 carrying its message.
/// </summary>
[ApiController]
[Authorize(Roles = ApiRoles.All)]
public abstract class ApiControllerBase : ControllerBase
{
    protected const string BidManagerOrSuperAdmin = ApiRoles.BidManager + "," + ApiRoles.SuperAdmin;

    protected IActionResult Answer<T>(IServiceResponse<T> response) => StatusCode((int)response.StatusCode, response.Value);

    protected IActionResult Answer(SaveResultDto result) => result.Status == SaveStatusDto.Success ? Ok(result) : BadRequest(result);

    protected IActionResult Answer(SaveStatus status) => status.Status == Status.Success ? Ok(status) : BadRequest(status);

    /// <summary>
    /// Bid managers and super admins update freely; anyone else goes through the unit manager rules.
    /// </summary>
    protected async Task<IActionResult> UpdateCallOffAsync(ICallOffService callOffService, CalloffDto callOff)
    {
        if (User.IsInRole(ApiRoles.BidManager) || User.IsInRole(ApiRoles.SuperAdmin))
        {
            return Answer(await callOffService.UnrestrictedUpdateAsync(callOff));
        }
        return Answer(await callOffService.UnitManagerUpdateAsync(callOff));
    }
}
