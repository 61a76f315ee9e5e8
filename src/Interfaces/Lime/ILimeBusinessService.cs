/*
 * Reads businesses and their related records by integer business id. Lists come in a
 * LimeResponseWrapper, and single related objects come unwrapped. Two coworker methods cover the
 * primary and the secondary coworker.
 */
using Application.Models.LimeModells;

namespace Application.Interfaces.Lime;

public interface ILimeBusinessService
{
    Task<LimeResponseWrapper<BusinessResponseModell>> GetAsync();

    Task<BusinessResponseModell> GetByIdAsync(int businessId);
    
    Task<LimeResponseWrapper<DocumentResponseModell>> GetRelatedDocumentsAsync(int businessId);
    
    Task<CompanyResponseModell> GetRelatedCompanyAsync(int businessId);

    Task<CoworkerResponseModell> GetRelatedCoworkerAsync(int businessId);
    
    Task<CoworkerResponseModell> GetRelatedSecondaryCoworkerAsync(int businessId);

    Task<PersonResponseModell> GetRelatedPersonAsync(int businessId);
}
