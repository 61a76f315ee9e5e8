/*
 * Looks up an agreement by integer id, and builds option lists for selection from an
 * AgreementQueryRequest.
 */
using Application.Models.AgreementDto;

namespace Application.Interfaces;

public interface IAgreementService
{
    Task<IServiceResponse<AgreementDTO>> GetAgreement(int agreementId);

    Task<List<SelectAgreementOptionDto>> GetSelectOptionsAsync(AgreementQueryRequest request);
}
