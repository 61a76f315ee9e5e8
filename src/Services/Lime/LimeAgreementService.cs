/*
 * Fetches one agreement by id from the Lime REST API through a relative path on the injected
 * HttpClient, and throws NullReferenceException when the JSON body deserializes to null.
 */
using System.Net.Http.Json;
using Application.Interfaces.Lime;
using Application.Models.LimeModells;

namespace Application.Services.Lime;

public class LimeAgreementService : ILimeAgreementService
{
    private HttpClient _httpClient { get; }

    public LimeAgreementService(HttpClient client)
    {
        _httpClient = client;
    }



    public async Task<AgreementResponseModell> GetAgreementAsync(int agreementId)
    {
        return await _httpClient.GetFromJsonAsync<AgreementResponseModell>($"agreement/{agreementId}/") ?? throw new NullReferenceException();
    }
}
