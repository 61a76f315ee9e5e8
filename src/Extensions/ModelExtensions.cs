/*
 * Decides which parts of a call-off update a unit manager may not make. CheckForbiddenChanges sets
 * up a property-change policy builder over the current call-off. CheckForbiddenUnitManagerChanges
 * adds two specialized policies, validates the update and checks the current status. HasInfo tells
 * whether the resulting ForbiddenInfoDto reports anything.
 */
using Application.Constants;
using Application.Models;
using Application.Models.CallOffDto;
using Application.Policies;

namespace Application.Extensions;

public static class ModelExtensions
{
   public static bool HasInfo(this ForbiddenInfoDto forbiddenInfo)
   {
      return forbiddenInfo.ForbiddenState != null || forbiddenInfo.ForbiddenProperties.Count > 0;
   }

   public static PropertyChangeRestrictionPolicyBuilder<CalloffDto> CheckForbiddenChanges(
      this CalloffDto currentCalloff)
   {
      // Properties are named by their JSON names. Id and Created are skipped, and the four list
      // properties are registered with their element types.
      var objectPropertyPolicyBuilder = new PropertyChangeRestrictionPolicyBuilder<CalloffDto>(currentCalloff,
            PropertyNameExtractors.ExtractJsonName)
         .IgnoreProperties("Id", "Created")
         .RegisterCollectionProperty<ConsultantRequirementDto>("ConsultantRequirements")
         .RegisterCollectionProperty<CalloffAttachmentDto>("Attachments")
         .RegisterCollectionProperty<CalloffFileContributionDto>("AttachmentContributions")
         .RegisterCollectionProperty<CalloffFileContributionDto>("CvContributions");

      return objectPropertyPolicyBuilder;
   }

   public static ForbiddenInfoDto CheckForbiddenUnitManagerChanges(this CalloffDto currentCalloff,
      CalloffDto updateCalloff, string userEmail)
   {
      // Forbidden properties are computed even when the state itself is forbidden, so one result
      // can report both.
      var outcome = new ForbiddenInfoDto()
      {
         ForbiddenProperties = currentCalloff.CheckForbiddenChanges()
            .RegisterSpecializedPolicy("Status", AllowStatusChangePolicyForUnitManager)
            .RegisterSpecializedPolicy("CvContributions", (currentObject, updatedObject) =>
               AllowCvContributionPolicyForUnitManager(currentObject, updatedObject, userEmail))
            .Validate(updateCalloff)
      };
      
      if (IsForbiddenStateForUnitManager(currentCalloff)) 
      {
         outcome.ForbiddenState = $"Forbidden to update a calloff in {currentCalloff.Status} state.";
      }

      return outcome;
   }

   private static bool IsForbiddenStateForUnitManager(CalloffDto currentCalloff)
   {
      // Unit managers may only edit call-offs that are currently PUBLISHED or IN_PROGRESS; any
      // other status sets ForbiddenState.
      return currentCalloff.Status != CalloffStatus.PUBLISHED && currentCalloff.Status != CalloffStatus.IN_PROGRESS;
   }

   private static bool AllowStatusChangePolicyForUnitManager(object currentObject, object updatedObject)
   {
      // The current value is ignored. A null, or any status other than PUBLISHED or IN_PROGRESS,
      // is refused.
      var newStatus = (CalloffStatus?)updatedObject;

      return newStatus is CalloffStatus.PUBLISHED or CalloffStatus.IN_PROGRESS;
   }

   private static bool AllowCvContributionPolicyForUnitManager(object currentObject, object updatedObject, string userEmail)
   {
      // With both lists present, the user may add or remove only entries they authored, and
      // entries by others must stay, as judged by Contains. Example: current {X by another},
      // updated {X, Y by user} passes; updated {Y} fails because X was removed.
      if (currentObject != null && updatedObject != null)
      {
         var currentContributions = (ICollection<CalloffFileContributionDto>)currentObject;
         var updatedContributions = (ICollection<CalloffFileContributionDto>)updatedObject;

         foreach (var updatedContribution in updatedContributions)
         {
            if (updatedContribution.AuthorEmail != userEmail && !currentContributions.Contains(updatedContribution))
            {
               return false;
            }
         }
         
         foreach (var currentContribution in currentContributions)
         {
            if (currentContribution.AuthorEmail != userEmail && !updatedContributions.Contains(currentContribution))
            {
               return false;
            }
         }
         
         return true;
      }

      // Reached when either list is null; this is a reference comparison, so it passes only when
      // both are null.
      return currentObject == updatedObject;
   }
}
