/*
 * Two-valued save outcome, Success or Failure; by default ordering, Success is 0 and Failure is 1.
 */
using Domain.Entities.Shared;

namespace Application.Models
{
   public enum SaveStatusDto
   {
      Success,
      Failure
   }
}
