/*
 * Queries agreement and company records over HTTP. Each method builds a query naming the record
 * type, a limit of 25, a response format and a filter list. It serializes the query to JSON and
 * sends it as the escaped q parameter of a GET relative to the injected HttpClient's base address.
 * The reply's Objects list is returned, or an empty list when none comes back.
 */
using Application.Models.AgreementDto;
using Application.Models.LimeModells.Query;
using System.Net.Http.Json;
using System.Text.Json;

namespace Application.Services.Lime
{
    public class LimeQueryService : Application.Interfaces.Lime.ILimeQueryService
    {
        private readonly HttpClient _httpClient;

        public LimeQueryService(HttpClient client)
        {
            // A null client makes construction fail immediately instead of at the first query.
            _httpClient = client ?? throw new NullReferenceException();
        }

        public async Task<List<LimeAgreementObject>> QueryAgreement(AgreementQueryRequest request)
        {
            // Person and Coworker are given instances with all-null members, not left null
            // themselves.
            var query = new LimeQueryWrapper<LimeAgreementObject>()
            {
                LimeType = "agreement",
                Limit = 25,
                LimeResponseFormat = new LimeResponseFormat<LimeAgreementObject>
                {
                    LimeObject = new LimeAgreementObject
                    {
                        Person = new LimePersonObject { Id = null, Name = null, Email = null },
                        Coworker = new LimePersonObject { Id = null, Name = null, Email = null }
                    }
                },
                LimeFilters = new LimeFilter
                {
                    Operation = "AND",
                    LimeExpressions = new List<LimeExpression>
                    {   // insightly sends these ids as string, json schema expects
                        // lime query to expect int?, that is why they are converted to string 
                        new LimeExpression 
                        { 
                            // The three expressions are joined with AND, and a null ServiceArea or
                            // LimeAgreementId becomes an empty string rather than a null
                            // expression.
                            Key = "company", 
                            Operation = "=", 
                            Expression = $"{request.CompanyLimeId}" 
                        },
                        new LimeExpression
                        { 
                            Key = "servicearea", 
                            Operation = "?", 
                            Expression = request.ServiceArea ?? "" 
                        },
                        new LimeExpression
                        {
                            Key = "_id",
                            Operation = "?",
                            Expression = request.LimeAgreementId ?? ""
                        }
                    }
                }
            };
            var queryString = JsonSerializer.Serialize(query);
            // Uri.EscapeDataString keeps the braces, quotes and spaces of the JSON intact in the
            // query string. GetFromJsonAsync throws on a non-success status or malformed JSON.
            var response = await _httpClient.GetFromJsonAsync<LimeQueryResponse<LimeAgreementObject>>("?q=" + Uri.EscapeDataString(queryString));
            // A JSON null body or a null Objects list yields an empty list, so callers never
            // receive null.
            return response?.Objects ?? new List<LimeAgreementObject>();
        }

        public async Task<List<LimeCompanyObject>> QueryCompany(string searchQuery)
        {
            var query = new LimeQueryWrapper<LimeCompanyObject>()
            {
                LimeType = "company",
                Limit = 25,
                LimeResponseFormat = new LimeResponseFormat<LimeCompanyObject>
                {
                    LimeObject = new LimeCompanyObject { }
                },
                LimeFilters = new LimeFilter
                {
                    Operation = "OR",
                    LimeExpressions = new List<LimeExpression>
                    {
                        new LimeExpression
                        {
                            // Both expressions test the same search text, one against name and one
                            // against registrationno, joined with OR so either match returns a
                            // company. A null query becomes an empty string.
                            Key = "name",
                            Operation = "?",
                            Expression = searchQuery ?? ""
                        },
                        new LimeExpression
                        {
                            Key = "registrationno",
                            Operation = "?",
                            Expression = searchQuery ?? ""
                        }
                    }
                }
            };
            var queryString = JsonSerializer.Serialize(query);
            var response = await _httpClient.GetFromJsonAsync<LimeQueryResponse<LimeCompanyObject>>("?q=" + Uri.EscapeDataString(queryString));
            return response?.Objects ?? new List<LimeCompanyObject>();
        }
    }
}
