/*
 * DTO-level contract for consultant requirements. A lookup returns a service response, listing
 * takes a ClientPagingRequest and returns a paged client response, and create, update and delete
 * return a SaveResultDto.
 */
using Application.Models;
using Application.Models.CallOffDto;

namespace Application.Interfaces.CallOff
{
   public interface IConsultantRequirementService
   {
      Task<IServiceResponse<ConsultantRequirementDto>> GetAsyncById(Guid consultantRequirementId);

      Task<ClientPagingResponse<ConsultantRequirementDto>> GetAllPagedAsyncBy(ClientPagingRequest request);

      Task<SaveResultDto> CreateAsync(ConsultantRequirementDto consultantRequirementDto);

      Task<SaveResultDto> DeleteAsync(Guid consultantRequirementId);

      Task<SaveResultDto> UpdateAsync(ConsultantRequirementDto consultantRequirementDto);
   }
}
