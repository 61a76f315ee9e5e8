/*
 * Describes one coworker record read from JSON, mapping lower-case keys to PascalCase properties
 * through JsonPropertyName. Many counters are plain int, so a missing key reads 0 and a JSON null
 * throws a JsonException. Fields whose JSON shape is not fixed are typed object? and arrive as a
 * raw JsonElement.
 */
using System.Text.Json.Serialization;

namespace Application.Models.LimeModells
{
    public class CoworkerResponseModell
    {
        /// <summary>
        /// The key spelling must match the incoming JSON exactly for this property to be filled.
        /// </summary>
        [JsonPropertyName("adress1")]
        public string? Adress1 { get; set; }

        [JsonPropertyName("quotenewcustomer")]
        public int Quotenewcustomer { get; set; }

        /// <summary>
        /// As object?, this accepts a number, string or null alike; the value stays a JsonElement,
        /// so callers convert it themselves.
        /// </summary>
        [JsonPropertyName("sisterdatabaseid")]
        public object? Sisterdatabaseid { get; set; }

        [JsonPropertyName("name")]
        public string? Name { get; set; }

        [JsonPropertyName("insightlyid")]
        public object? Insightlyid { get; set; }

        [JsonPropertyName("lastname")]
        public string? Lastname { get; set; }

        [JsonPropertyName("sigmacorporationad")]
        public string? Sigmacorporationad { get; set; }

        [JsonPropertyName("quoteexistingcustomer")]
        public int Quoteexistingcustomer { get; set; }

        [JsonPropertyName("pass")]
        public int Pass { get; set; }

        [JsonPropertyName("phone")]
        public string? Phone { get; set; }

        /// <summary>
        /// Typed int while Phone is a string, so a quoted value here fails unless the serializer's
        /// number handling allows reading numbers from strings.
        /// </summary>
        [JsonPropertyName("telephone")]
        public int Telephone { get; set; }

        [JsonPropertyName("city")]
        public string? City { get; set; }

        [JsonPropertyName("cellphone")]
        public string? Cellphone { get; set; }

        [JsonPropertyName("customervisitnew")]
        public int Customervisitnew { get; set; }

        [JsonPropertyName("groupid_region")]
        public object? GroupidRegion { get; set; }

        [JsonPropertyName("zipcode")]
        public string? Zipcode { get; set; }

        /// <summary>
        /// Same int rule as Telephone: a text value fails under default options.
        /// </summary>
        [JsonPropertyName("username")]
        public int Username { get; set; }

        [JsonPropertyName("adress2")]
        public string? Adress2 { get; set; }

        [JsonPropertyName("picture")]
        public object? Picture { get; set; }

        [JsonPropertyName("receivedemail")]
        public int Receivedemail { get; set; }

        [JsonPropertyName("sentagreementacceptence")]
        public int Sentagreementacceptence { get; set; }

        [JsonPropertyName("sumscore")]
        public int Sumscore { get; set; }

        [JsonPropertyName("inactivescorecard")]
        public bool Inactivescorecard { get; set; }

        [JsonPropertyName("sentemail")]
        public int Sentemail { get; set; }

        /// <summary>
        /// GroupidCorp is a plain int, but GroupidRegion and GroupidBu are object?, so only this
        /// one rejects null.
        /// </summary>
        [JsonPropertyName("groupid_corp")]
        public int GroupidCorp { get; set; }

        [JsonPropertyName("businessunit")]
        public object? Businessunit { get; set; }

        [JsonPropertyName("sigmacorporation")]
        public int Sigmacorporation { get; set; }

        [JsonPropertyName("receivedrequest")]
        public int Receivedrequest { get; set; }

        [JsonPropertyName("competenceunit")]
        public int Competenceunit { get; set; }

        [JsonPropertyName("firstname")]
        public string? Firstname { get; set; }

        [JsonPropertyName("groupid_bu")]
        public object? GroupidBu { get; set; }

        [JsonPropertyName("ordernewcustomer")]
        public int Ordernewcustomer { get; set; }

        /// <summary>
        /// Both bools default to false when their keys are absent, so a missing flag reads as not
        /// restricted or not inactive.
        /// </summary>
        [JsonPropertyName("restricted")]
        public bool Restricted { get; set; }

        [JsonPropertyName("orderexistingcustomer")]
        public int Orderexistingcustomer { get; set; }

        [JsonPropertyName("inactive")]
        public bool Inactive { get; set; }

        [JsonPropertyName("region")]
        public object? Region { get; set; }

        [JsonPropertyName("customervisitexisting")]
        public int Customervisitexisting { get; set; }

        [JsonPropertyName("met")]
        public int Met { get; set; }

        [JsonPropertyName("orderextension")]
        public int Orderextension { get; set; }

        [JsonPropertyName("scorebudget")]
        public int Scorebudget { get; set; }

        [JsonPropertyName("email")]
        public string? Email { get; set; }

        /// <summary>
        /// The underscore keys map to names without the underscore, so Id reads "_id" and
        /// serializes back to it.
        /// </summary>
        [JsonPropertyName("_id")]
        public int Id { get; set; }

        /// <summary>
        /// Non-nullable DateTime: a JSON null throws and a missing key leaves DateTime.MinValue.
        /// </summary>
        [JsonPropertyName("_timestamp")]
        public DateTime Timestamp { get; set; }

        [JsonPropertyName("_descriptive")]
        public string? Descriptive { get; set; }

        [JsonPropertyName("_updateduser")]
        public int Updateduser { get; set; }

        [JsonPropertyName("_createduser")]
        public int Createduser { get; set; }

        [JsonPropertyName("_createdtime")]
        public DateTime Createdtime { get; set; }
    }
}
