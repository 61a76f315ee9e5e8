/*
 * Reads companies by integer id, along with their related documents, businesses and agreements.
 * Every list result comes in a LimeResponseWrapper; the single-company lookup does not.
 */
using Application.Models.LimeModells;

namespace Application.Interfaces.Lime;

public interface ILimeCompanyService
{
    Task<LimeResponseWrapper<CompanyResponseModell>> GetAsync();

    Task<CompanyResponseModell> GetByIdAsync(int companyId);

    Task<LimeResponseWrapper<DocumentResponseModell>> GetRelatedDocumentsAsync(int companyId);

    Task<LimeResponseWrapper<BusinessResponseModell>> GetRelatedBusinessAsync(int companyId);

    Task<LimeResponseWrapper<AgreementResponseModell>> GetRelatedAgreementsAsync(int companyId);
}
