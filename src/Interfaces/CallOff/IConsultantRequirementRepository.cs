using Domain.Entities;
using Domain.Entities.Shared;

namespace Application.Interfaces.CallOff
{
   public interface IConsultantRequirementRepository
   {
      Task<IServiceResponse<Domain.Entities.ConsultantRequirement>> GetAsyncById(Guid consultantRequirementId);

      /// <summary>
      /// Sorted and paged like the calloff repository; GetTotalCount gives the total across all pages.
      /// </summary>
      Task<List<Domain.Entities.ConsultantRequirement>> GetAllPagedAsyncBy(string sortString, BlazorBootstrap.SortDirection sortDirection, int pageNumber, int pageSize);

      Task<int> GetTotalCount();

      Task<SaveStatus> Create(ConsultantRequirement consultantRequirement);

      Task<SaveStatus> Update(ConsultantRequirement consultantRequirement);

      Task<SaveStatus> Delete(Guid consultantRequirementId);
   }
}
