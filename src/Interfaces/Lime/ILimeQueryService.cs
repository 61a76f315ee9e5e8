/*
 * Search queries returning plain lists: agreements from an AgreementQueryRequest and companies
 * from a search string.
 */
using Application.Models.AgreementDto;
using Application.Models.LimeModells.Query;

namespace Application.Interfaces.Lime
{
    public interface ILimeQueryService
    {
        Task<List<LimeAgreementObject>> QueryAgreement(AgreementQueryRequest request);
        Task<List<LimeCompanyObject>> QueryCompany(string searchQuery);
    }
}
