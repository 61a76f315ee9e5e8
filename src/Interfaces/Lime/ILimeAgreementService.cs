/*
 * Fetches a single agreement response model by its integer agreementLimeId.
 */
using Application.Models.LimeModells;

namespace Application.Interfaces.Lime;

public interface ILimeAgreementService
{
    Task<AgreementResponseModell> GetAgreementAsync(int agreementLimeId);
}
