/*
 * Reads companies, and the documents, business records and agreements related to them, from the
 * Lime REST API, with one GET per method on a path relative to the HttpClient's BaseAddress.
 * Collection endpoints deserialize into LimeResponseWrapper and single records into the model
 * itself. A null deserialization result becomes a NullReferenceException.
 */
using System.Net.Http.Json;
using Application.Interfaces.Lime;
using Application.Models.LimeModells;

namespace Application.Services.Lime;

public class LimeCompanyService : ILimeCompanyService
{
    private readonly HttpClient _httpClient;

    public LimeCompanyService(HttpClient client)
    {
        // A null client is rejected at construction, so every later call can use it directly.
        _httpClient = client ?? throw new NullReferenceException();
    }

    public async Task<CompanyResponseModell> GetByIdAsync(int companyId)
    {
        // Paths end with a trailing slash, the same URL form used across the Lime services.
        return await _httpClient.GetFromJsonAsync<CompanyResponseModell>($"company/{companyId}/") ??
               throw new NullReferenceException();
    }

    public async Task<LimeResponseWrapper<CompanyResponseModell>> GetAsync()
    {
        return await _httpClient.GetFromJsonAsync<LimeResponseWrapper<CompanyResponseModell>>("company/") ??
               throw new NullReferenceException();
    }

    public async Task<LimeResponseWrapper<DocumentResponseModell>> GetRelatedDocumentsAsync(int companyId)
    {
        return await _httpClient.GetFromJsonAsync<LimeResponseWrapper<DocumentResponseModell>>($"company/{companyId}/document/") ??
               throw new NullReferenceException();
    }

    public async Task<LimeResponseWrapper<BusinessResponseModell>> GetRelatedBusinessAsync(int companyId)
    {
        return await _httpClient.GetFromJsonAsync<LimeResponseWrapper<BusinessResponseModell>>($"company/{companyId}/business/") ??
               throw new NullReferenceException();
    }

    public async Task<LimeResponseWrapper<AgreementResponseModell>> GetRelatedAgreementsAsync(int companyId)
    {
        return await _httpClient.GetFromJsonAsync<LimeResponseWrapper<AgreementResponseModell>>($"company/{companyId}/agreement/") ??
               throw new NullReferenceException();
    }
}
