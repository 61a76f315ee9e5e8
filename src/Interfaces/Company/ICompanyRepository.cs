/*
 * Lists ids of call-offs related to a company, keyed by companyLimeId.
 */
namespace Application.Interfaces.Company
{
    public interface ICompanyRepository
    {
        Task<List<Guid>> GetCalloffRelationsAsync(int companyLimeId);
    }
}
