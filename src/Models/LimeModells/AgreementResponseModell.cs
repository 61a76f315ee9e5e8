/*
 * Receives one agreement record from a JSON response. Each property is bound to a lowercase JSON
 * key through JsonPropertyName, so C# names can differ from the keys, as with Id bound to "_id".
 * Text and option fields are nullable, while ids, amounts, flags and dates are value types.
 */
using System.Text.Json.Serialization;

namespace Application.Models.LimeModells
{
    public class AgreementResponseModell
    {
        [JsonPropertyName("comment")]
        public string? Comment { get; set; }

        /// <summary>
        /// Startdate, Enddate, Timestamp and Createdtime are non-nullable DateTime, so a missing
        /// key leaves DateTime.MinValue and a JSON null makes System.Text.Json throw.
        /// </summary>
        [JsonPropertyName("startdate")]
        public DateTime Startdate { get; set; }

        [JsonPropertyName("agreementoriginal")]
        public string? Agreementoriginal { get; set; }

        [JsonPropertyName("indexcountinerval")]
        public KeyValueDescription? Indexcountinerval { get; set; }

        [JsonPropertyName("person")]
        public int? Person { get; set; }

        /// <summary>
        /// Coworker, Company and the user ids are plain int, so an absent key reads as 0, while
        /// Person is int? and can stay null.
        /// </summary>
        [JsonPropertyName("coworker")]
        public int Coworker { get; set; }

        [JsonPropertyName("assessedvalue")]
        public int Assessedvalue { get; set; }

        [JsonPropertyName("active")]
        public bool Active { get; set; }

        [JsonPropertyName("access")]
        public KeyValueDescription? Access { get; set; }

        [JsonPropertyName("coworkercreatedby")]
        public int Coworkercreatedby { get; set; }

        [JsonPropertyName("enddate")]
        public DateTime Enddate { get; set; }

        [JsonPropertyName("company")]
        public int Company { get; set; }

        [JsonPropertyName("index")]
        public string? Index { get; set; }

        [JsonPropertyName("servicearea")]
        public string? Servicearea { get; set; }

        [JsonPropertyName("sigmacorporation")]
        public int Sigmacorporation { get; set; }

        [JsonPropertyName("typeofagreement")]
        public KeyValueDescription? Typeofagreement { get; set; }

        [JsonPropertyName("_id")]
        public int Id { get; set; }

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
