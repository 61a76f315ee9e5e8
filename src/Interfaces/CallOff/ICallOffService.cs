using Application.Models;
using Application.Models.CallOffDto;

namespace Application.Interfaces.CallOff
{
   /// <summary>
   /// Create and delete report through SaveResultDto; get and both updates wrap results in a
   /// service response. UnrestrictedUpdateAsync writes the DTO one-to-one, while
   /// UnitManagerUpdateAsync is for PUBLISHED or IN_PROGRESS calloffs and validates that the update
   /// holds nothing the authenticated user may not change.
   /// </summary>
   public interface ICallOffService
   {
      /// <summary>
      /// Get a CallOff entity with the specified Id
      /// </summary>
      /// <param name="callOffId">Id of an individual CallOff entity</param>
      /// <returns>You will receive a servicerespons that contains a CallOffDTO</returns>
      Task<IServiceResponse<CalloffDto>> GetAsyncBy(Guid callOffId);

      /// <summary>
      /// Get a customized clientlist, containing a list call-off entities
      /// </summary>
      /// <param name="request">Requestobject representing a customized request</param>
      /// <returns>If there is no data corresponding to the request, you will still receive a model without number of entries, otherwise you will receive a viewmodel describing the datamodel</returns>
      Task<ClientPagingResponse<CalloffDto>> GetAllPagedAsyncBy(ClientPagingRequest request);

      /// <summary>
      /// Create a call-off from a dto
      /// </summary>
      /// <param name="callOff">A dto containing all information required in order to create a call-off</param>
      /// <returns>Returns a SaveResultDto containing info regarding the <see href="CallOffDto"/> (SaveResultDto) requested</returns>
      Task<SaveResultDto> CreateAsync(CalloffCreateDto callOff);

      /// <summary>
      /// Delete a call-off
      /// </summary>
      /// <param name="callOffId">The id of the call-off to be deleted</param>
      /// <returns>On success or error, a saveResultDto containing information regarding the result is sent</returns>
      Task<SaveResultDto> DeleteAsync(Guid callOffId);

      /// <summary>
      /// Updates a call-off in a 1:1 fashion with underlying data
      /// </summary>
      /// <param name="callOff">Callofdto to update with</param>
      /// <returns>A SaveResultDto regarding the operator</returns>
      Task<IServiceResponse<SaveResultDto>> UnrestrictedUpdateAsync(CalloffDto callOff);

      /// <summary>
      /// This function represents the users actions when CalloffStatus is current Status
      /// in: PUBLISHED, IN_PROGRESS.
      /// Will also validate that the update does not contain configuration disallowed for the authenticated user.
      /// </summary>
      /// <param name="callOff">The full calloffdto</param>
      /// <returns>A service response to signal status succes or failure</returns>
      Task<IServiceResponse<object>> UnitManagerUpdateAsync(CalloffDto callOff);
   }
}
