/*
 * Reads business records, and the company, coworker, document and person records related to them,
 * from the Lime REST API. Each method issues one GET on a path relative to the injected
 * HttpClient's BaseAddress and deserializes the JSON. A body that deserializes to null becomes a
 * NullReferenceException, and HTTP error statuses surface as the exceptions that GetFromJsonAsync
 * throws.
 */
using System.Net.Http.Json;
using Application.Interfaces.Lime;
using Application.Models.LimeModells;

namespace Application.Services.Lime;

public class LimeBusinessService : ILimeBusinessService
{
    private readonly HttpClient _httpClient;

    public LimeBusinessService(HttpClient client)
    {
        // A null client fails at construction rather than on the first request.
        _httpClient = client ?? throw new NullReferenceException();
    }

    public async Task<LimeResponseWrapper<BusinessResponseModell>> GetAsync()
    {
        // List results come wrapped in LimeResponseWrapper, while single-record endpoints return
        // the model directly.
        return await _httpClient.GetFromJsonAsync<LimeResponseWrapper<BusinessResponseModell>>(
            $"business/") ?? throw new NullReferenceException();
    }

    public async Task<BusinessResponseModell> GetByIdAsync(int businessId)
    {
        return await _httpClient.GetFromJsonAsync<BusinessResponseModell>(
            $"business/{businessId}/") ?? throw new NullReferenceException();
    }


    public async Task<CompanyResponseModell> GetRelatedCompanyAsync(int businessId)
    {
        return await _httpClient.GetFromJsonAsync<CompanyResponseModell>(
            $"business/{businessId}/company/") ?? throw new NullReferenceException();
    }

    public async Task<CoworkerResponseModell> GetRelatedCoworkerAsync(int businessId)
    {
        return await _httpClient.GetFromJsonAsync<CoworkerResponseModell>(
            $"business/{businessId}/coworker/") ?? throw new NullReferenceException();
    }

    /// <summary>
    /// Same shape as GetRelatedCoworkerAsync, but reads the business's second coworker relation at
    /// the coworker2 path.
    /// </summary>
    public async Task<CoworkerResponseModell> GetRelatedSecondaryCoworkerAsync(int businessId)
    {
        return await _httpClient.GetFromJsonAsync<CoworkerResponseModell>(
            $"business/{businessId}/coworker2/") ?? throw new NullReferenceException();
    }

    public async Task<LimeResponseWrapper<DocumentResponseModell>> GetRelatedDocumentsAsync(int businessId)
    {
        return await _httpClient.GetFromJsonAsync<LimeResponseWrapper<DocumentResponseModell>>(
            $"business/{businessId}/document/") ?? throw new NullReferenceException();
    }

    public async Task<PersonResponseModell> GetRelatedPersonAsync(int businessId)
    {
        return await _httpClient.GetFromJsonAsync<PersonResponseModell>(
            $"business/{businessId}/person/") ?? throw new NullReferenceException();
    }
}
