/*
 * Coordinates call-off reads and writes between the call-off repository, AutoMapper and the
 * agreement service, using the current HTTP user for role checks and authorship. Reads map
 * entities to DTOs and, for a single call-off, add an agreement description. Writes check status
 * rules, stamp unsigned file contributions with the caller's identity and then map the DTO back to
 * an entity for the repository. Both update paths load the stored call-off through GetAsyncBy
 * first and compare the submitted DTO against it. All lookups of the current user assume an active
 * HttpContext.
 */
using System.Net;
using System.Security.Claims;
using Application.Constants;
using Application.Extensions;
using Application.Interfaces;
using Application.Interfaces.CallOff;
using Application.Models;
using Application.Models.AgreementDto;
using Application.Models.CallOffDto;
using Application.Models.CompanyDTO;
using AutoMapper;
using Domain.Entities;
using Domain.Entities.Shared;
using Microsoft.AspNetCore.Http;

namespace Application.Services;

public class CallOffService : ICallOffService
{
    private readonly ICallOffRepository _callOffRepository;
    private readonly IMapper _mapper;
    private readonly IHttpContextAccessor _httpContextAccessor;
    private readonly IAgreementService _agreementService;
    public CallOffService(ICallOffRepository callOffRepository, IMapper mapper, IHttpContextAccessor httpContextAccessor, IAgreementService agreementService)
    {
        _callOffRepository = callOffRepository;
        _mapper = mapper;
        _httpContextAccessor = httpContextAccessor;
        _agreementService = agreementService;
    }

    /// <summary>
    /// Returns the repository's status code unchanged, and adds the agreement description on top of
    /// the mapped DTO.
    /// </summary>
    public async Task<IServiceResponse<CalloffDto>> GetAsyncBy(Guid callOffId)
    {
        var responseData = await _callOffRepository.GetAsyncBy(callOffId);

        // A missing entity stops the method before any mapping or agreement lookup, and the
        // repository's status is passed through with no data.
        if(responseData.Value == null)
        {
            return new ServiceResponse<CalloffDto>(responseData.StatusCode, null);
        }

        var calloffDto = _mapper.Map<CalloffDto>(responseData.Value);
        
        // The agreement id is sent as a string in the query, while the company id is passed
        // through as it is.
        AgreementQueryRequest request = new AgreementQueryRequest
        {
            CompanyLimeId = calloffDto.LimeCompanyId,
            LimeAgreementId =  calloffDto.LimeAgreementId.ToString()
        };
        
        List<SelectAgreementOptionDto> options =  await _agreementService.GetSelectOptionsAsync(request);
        // The description is set only when the query finds exactly one agreement; zero or several
        // matches leave it unset.
        if (options.Count == 1)
        {
            calloffDto.LimeAgreementDescription = options[0].FormatDisplayView();
        }
        
        return new ServiceResponse<CalloffDto>(responseData.StatusCode, calloffDto);
    }

    /// <summary>
    /// Picks the data scope from the caller's roles: SuperAdmin or BidManager see every call-off,
    /// and any other role gets the status-filtered page.
    /// </summary>
    public async Task<ClientPagingResponse<CalloffDto>> GetAllPagedAsyncBy(ClientPagingRequest request)
    {
        var user = _httpContextAccessor.HttpContext.User;
        ClientPagingResponse<CalloffDto> responseData;

        if (user.IsInRole("SuperAdmin") || user.IsInRole("BidManager"))
        {
            responseData = await HandleSuperAdminOrBidManagerAsync(request);
        }
        else
        {
            responseData = await HandleUnitManagerAsync(request);
        }

        return responseData;
    }


    /// <summary>
    /// Uses two separate repository calls, so TotalCount is the count of all call-offs and not only
    /// the current page.
    /// </summary>
    private async Task<ClientPagingResponse<CalloffDto>> HandleSuperAdminOrBidManagerAsync(ClientPagingRequest request)
    {
        var calloffPage = await _callOffRepository.GetAllPagedAsyncBy(request.SortString, request.SortDirection, request.PageNumber, request.PageSize);
        var totalCount = await _callOffRepository.GetTotalCount();
        var callOffs = _mapper.Map<List<CalloffDto>>(calloffPage);
        return new ClientPagingResponse<CalloffDto>
        {
            Data = callOffs,
            TotalCount = totalCount
        };
    }

    /// <summary>
    /// Only call-offs in these five statuses are visible; call-offs in any other status are
    /// filtered out in the repository.
    /// </summary>
    private async Task<ClientPagingResponse<CalloffDto>> HandleUnitManagerAsync(ClientPagingRequest request)
    {
        var filterStatuses = new List<CalloffStatus>
        {
            CalloffStatus.PUBLISHED,
            CalloffStatus.IN_PROGRESS,
            CalloffStatus.SUBMITTED,
            CalloffStatus.WON,
            CalloffStatus.LOST
        };

        // The repository returns the page and its filtered total together, so TotalCount matches
        // the same status filter as the page.
        var (calloffs, totalCount) = await _callOffRepository.GetAllPagedAsyncByStatus(filterStatuses, request.SortString, request.SortDirection, request.PageNumber, request.PageSize);
        var callOffList = _mapper.Map<List<CalloffDto>>(calloffs);

        return new ClientPagingResponse<CalloffDto>
        {
            Data = callOffList,
            TotalCount = totalCount
        };
    }

    /// <summary>
    /// Returns a failure result with an empty Id for a rejected request instead of throwing, and
    /// the repository is not called in that case.
    /// </summary>
    public async Task<SaveResultDto> CreateAsync(CalloffCreateDto calloff)
    {
        if (!calloff.Status.AllowedInitial())
        {
            return new SaveResultDto()
            {
                Id = string.Empty,
                Status = SaveStatusDto.Failure,
                Message = $"Illegal initial status: {calloff.Status}"
            };
        }

        // A create may carry zero or one attachment contribution set; two or more sets are
        // rejected.
        if (calloff.AttachmentContributions.Count > 1)
        {
            return new SaveResultDto()
            {
                Id = string.Empty,
                Status = SaveStatusDto.Failure,
                Message = "Only one file contribution set per user allowed"
            };
        }
        
        // Stamps the contributions in place on the incoming DTO before mapping, so the saved
        // entity gets the ATTACHMENT type and the caller's name, or "N/A" when the identity has no
        // name.
        foreach (CalloffFileContributionDto entry in calloff.AttachmentContributions)
        {
            entry.Type = AttachmentType.ATTACHMENT;
            entry.AuthorEmail = _httpContextAccessor.HttpContext.User.Identity?.Name ?? "N/A";   
        }
        
        var calloffEntity = _mapper.Map<Calloff>(calloff);
        var status = await _callOffRepository.Create(calloffEntity);
        return _mapper.Map<SaveResultDto>(status);
    }

    public async Task<SaveResultDto> DeleteAsync(Guid callOffId)
    {
        SaveStatus status = await _callOffRepository.Delete(callOffId);
        return _mapper.Map<SaveResultDto>(status);
    }

    /// <summary>
    /// Full update for privileged callers: only the status transition is checked, and the other
    /// fields of the DTO are saved as sent.
    /// </summary>
    public async Task<IServiceResponse<SaveResultDto>> UnrestrictedUpdateAsync(CalloffDto calloff)
    {
        // Going through GetAsyncBy also runs the agreement query, so a failure in the Lime query
        // aborts the update.
        var responseData = await GetAsyncBy(calloff.Id);
        if (responseData.Value is null)
        {
            return new ServiceResponse<SaveResultDto>(HttpStatusCode.NotFound,
                new SaveResultDto()
                {
                    Id = calloff.Id.ToString(),
                    Status = SaveStatusDto.Failure,
                    Message = $"Failed to update calloff {calloff.Id}. Caused by: {responseData.StatusCode}"
                });
        }

        var current = responseData.Value;
        // The transition is checked from the stored status, not from the one the client says it
        // had.
        if (!current.Status.AllowedTransitionTo(calloff.Status))
        {
            return new ServiceResponse<SaveResultDto>(HttpStatusCode.BadRequest,
                new SaveResultDto()
                {
                    Id = calloff.Id.ToString(),
                    Status = SaveStatusDto.Failure,
                    Message = $"Illegal status transition from {current.Status} to {calloff.Status}"
                });
        }
        
        // Missing claims fall back to "N/A", so a user with neither name claim is recorded as "N/A
        // N/A".
        string userEmail = _httpContextAccessor.HttpContext.User.Identity?.Name ?? "N/A";
        var givenName = _httpContextAccessor.HttpContext.User.FindFirstValue(ClaimTypes.GivenName) ?? "N/A";
        var surName = _httpContextAccessor.HttpContext.User.FindFirstValue(ClaimTypes.Surname) ?? "N/A";
        
        // An entry with an empty AuthorEmail is treated as the caller's new contribution, and only
        // the first such entry in each list is stamped.
        CalloffFileContributionDto? attachment = calloff.AttachmentContributions.FirstOrDefault(entry => entry.AuthorEmail.Length == 0);
            
        if (attachment is not null)
        {
            attachment.Type = AttachmentType.ATTACHMENT;
            attachment.AuthorEmail = userEmail;
            attachment.AuthorName = givenName + " " + surName;
        }
        
        CalloffFileContributionDto? cvContribution = calloff.CvContributions.FirstOrDefault(entry => entry.AuthorEmail.Length == 0);
            
        if(cvContribution is not null)
        {
            cvContribution.Type = AttachmentType.CV;
            cvContribution.AuthorEmail = userEmail;
            cvContribution.AuthorName = givenName + " " + surName;
        }
        
        // Mapping happens after the stamping so that the author data is included in the entity.
        var callOffEntity = _mapper.Map<Calloff>(calloff);
        var result = await _callOffRepository.Update(callOffEntity);

        return new ServiceResponse<SaveResultDto>(HttpStatusCode.OK, _mapper.Map<SaveResultDto>(result));
    }

    /// <summary>
    /// Returns Object because the payload is either a SaveResultDto or, on a 403, the
    /// forbidden-change info.
    /// </summary>
    public async Task<IServiceResponse<Object>> UnitManagerUpdateAsync(CalloffDto calloff)
    {
        var responseData = await GetAsyncBy(calloff.Id);
    
        if (responseData.Value is null)
        {
            return new ServiceResponse<Object>(HttpStatusCode.NotFound,
                new SaveResultDto
                {
                    Id = calloff.Id.ToString(),
                    Status = SaveStatusDto.Failure,
                    Message = $"Failed to update calloff {calloff.Id}. Caused by: {responseData.StatusCode}"
                });
        }

        string userEmail = _httpContextAccessor.HttpContext.User.Identity?.Name ?? "N/A";
        var givenName = _httpContextAccessor.HttpContext.User.FindFirstValue(ClaimTypes.GivenName) ?? "N/A";
        var surName = _httpContextAccessor.HttpContext.User.FindFirstValue(ClaimTypes.Surname) ?? "N/A";

         // An unsigned CV entry counts as the caller's new set; all of its files start out
         // unselected, so the caller cannot pre-select files in a new submission.
         var cvContribution = calloff.CvContributions.FirstOrDefault(entry => entry.AuthorEmail.Length == 0);
         if (cvContribution is not null)
         {
             cvContribution.Type = AttachmentType.CV;
             cvContribution.AuthorEmail = userEmail;
             cvContribution.AuthorName = $"{givenName} {surName}";

             foreach (var file in cvContribution.Files)
             {
                 file.Selected = false;
             }
         }
         else
         {
             // With no unsigned entry, the caller's set is looked up in the stored call-off so
             // that newly submitted selections can be compared against files that were already
             // saved.
             var existingCvContribution = responseData.Value.CvContributions
                 .FirstOrDefault(contribution => contribution.AuthorEmail == userEmail);

             if (existingCvContribution is not null)
             {
                 existingCvContribution.Type = AttachmentType.CV;

                 var existingFiles = existingCvContribution.Files;
                 
                 // If the submitted DTO holds no set for this user, an empty list is used, so the
                 // loop below does nothing.
                 var currentFileSet = calloff.CvContributions.FirstOrDefault(contribution => contribution.AuthorEmail == userEmail)?.Files ?? new List<CalloffAttachmentDto>();

                 var selectedFiles = currentFileSet.Where(file => file.Selected);

                 foreach (var file in selectedFiles)
                 {
                     // A selected file that is not among the stored files is deselected, so
                     // selection only keeps files that were saved before.
                     if(!existingFiles.Contains(file))
                     {
                        file.Selected = false;
                     }
                 }
             }
         }

         // Runs after the stamping above, so a submission with two unsigned CV sets still fails:
         // the first gets the caller's email and the second stays empty.
         if (HasMultiples(calloff.CvContributions) || calloff.CvContributions.Any(c => c.AuthorEmail.Length == 0))
         {
             return new ServiceResponse<Object>(HttpStatusCode.BadRequest,
                 new SaveResultDto
                 {
                     Id = calloff.Id.ToString(),
                     Status = SaveStatusDto.Failure,
                     Message = "Only one file contribution set per user allowed"
                 });
         }
        
        // Compares the stored call-off with the submission for changes that a unit manager may not
        // make; any reported info is returned as a 403 and nothing is saved.
        var forbiddenInfo = responseData.Value.CheckForbiddenUnitManagerChanges(calloff, userEmail);

        if (forbiddenInfo.HasInfo())
        {
            return new ServiceResponse<Object>(HttpStatusCode.Forbidden, forbiddenInfo);
        }
        
        // Example: a PUBLISHED call-off saved with at least one CV set is stored as IN_PROGRESS;
        // with no CV sets it stays PUBLISHED.
        if (calloff.Status == CalloffStatus.PUBLISHED
            && calloff.CvContributions.Count > 0)
        {
            calloff.Status = CalloffStatus.IN_PROGRESS;
        }

        var callOffEntity = _mapper.Map<Calloff>(calloff);
        var result = await _callOffRepository.Update(callOffEntity);

        return new ServiceResponse<Object>(HttpStatusCode.OK, _mapper.Map<SaveResultDto>(result));
    }

    
    /// <summary>
    /// Returns true as soon as any AuthorEmail occurs more than once; the emails a, b, a give true
    /// on the first entry, and an empty list gives false. Each entry is counted against the whole
    /// list, so the cost grows with the square of the list length.
    /// </summary>
    private static bool HasMultiples(List<CalloffFileContributionDto> contributions)
    {
        foreach (var contribution in contributions)
        {
            var countForAuthorEmail = contributions.Count(c => c.AuthorEmail == contribution.AuthorEmail);
            if (countForAuthorEmail > 1)
            {
                return true; // Found multiple entries with the same AuthorEmail
            }
        }

        return false; // No multiple entries found
    }
}
