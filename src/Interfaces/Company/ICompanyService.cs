using Application.Models.CompanyDTO;

namespace Application.Interfaces.Company
{
    /// <summary>
    /// Companies are keyed by CRM int id, not by a local Guid.
    /// </summary>
    public interface ICompanyService
    {
        /// <summary>
        /// Retrieves a company by its LIME ID and returns it as a CompanyDto.
        /// </summary>
        /// <param name="companyLimeId">The LIME ID of the company to retrieve.</param>
        /// <returns>
        /// A service response containing either the CompanyDto with the specified LIME ID,
        /// or a detailed error response with an HTTP status code and error messages if retrieval fails.
        /// </returns>
        Task<IServiceResponse<CompanyDto>> GetByIdAsync(int companyLimeId);
        /// <summary>
        /// Free-text search returning select-list options rather than full company DTOs.
        /// </summary>
        Task<List<SelectCompanyOptionDto>> GetSelectCompanyOptionsAsync(string searchQuery);
    }
}
