/*
 * Persistence contract for call-off entities. Writes report a SaveStatus, and single lookups
 * return a service response. Paging takes a sort field, direction, page number and size. The
 * status-filtered variant returns a (list, count) pair, while the plain variant returns the list
 * alone, next to a separate GetTotalCount.
 */
using Application.Constants;
using Domain.Entities;
using Domain.Entities.Shared;

namespace Application.Interfaces.CallOff
{
   public interface ICallOffRepository
   {
      Task<IServiceResponse<Domain.Entities.Calloff>> GetAsyncBy(Guid callOffId);

      Task<List<Domain.Entities.Calloff>> GetAllPagedAsyncBy(string sortString, BlazorBootstrap.SortDirection sortDirection, int pageNumber, int pageSize);
      
      Task<(List<Domain.Entities.Calloff> list, int count)> GetAllPagedAsyncByStatus(List<CalloffStatus> status, string sortString, BlazorBootstrap.SortDirection sortDirection, int pageNumber, int pageSize);
      
      Task<int> GetTotalCount();

      Task<SaveStatus> Create(Calloff callOff);

      Task<SaveStatus> Update(Calloff callOff);

      Task<SaveStatus> Delete(Guid callOffId);
   }
}
