/*
 * Describes one person record read from JSON, mapping lower-case keys to PascalCase properties.
 * Strings and object? fields accept null. Plain bool, int and DateTime fields take defaults when a
 * key is absent and throw a JsonException on a JSON null. Fields of unfixed shape stay as raw
 * JsonElement values.
 */
using System.Text.Json.Serialization;

namespace Application.Models.LimeModells
{
    public class PersonResponseModell
    {
        [JsonPropertyName("parstatus")]
        public string? Parstatus { get; set; }

        [JsonPropertyName("anonymizeddate")]
        public object? Anonymizeddate { get; set; }

        [JsonPropertyName("misc")]
        public string? Misc { get; set; }

        /// <summary>
        /// A missing key reads as false, so an absent flag counts as active.
        /// </summary>
        [JsonPropertyName("inactive")]
        public bool Inactive { get; set; }

        [JsonPropertyName("linkedin")]
        public string? Linkedin { get; set; }

        [JsonPropertyName("bisnodeid")]
        public string? Bisnodeid { get; set; }

        [JsonPropertyName("firstname")]
        public string? Firstname { get; set; }

        [JsonPropertyName("department")]
        public object? Department { get; set; }

        [JsonPropertyName("name")]
        public string? Name { get; set; }

        /// <summary>
        /// Expects a JSON object with id, key and text; a plain string title fails here.
        /// </summary>
        [JsonPropertyName("position")]
        public KeyValueDescription? Position { get; set; }

        [JsonPropertyName("coworker")]
        public object? Coworker { get; set; }

        /// <summary>
        /// Each element deserializes to a JsonElement because the element type is object; a missing
        /// key leaves null, not an empty list.
        /// </summary>
        [JsonPropertyName("mailings")]
        public List<object>? Mailings { get; set; }

        [JsonPropertyName("email")]
        public string? Email { get; set; }

        [JsonPropertyName("mobilephone")]
        public string? Mobilephone { get; set; }

        [JsonPropertyName("lastname")]
        public string? Lastname { get; set; }

        [JsonPropertyName("updatepar")]
        public string? Updatepar { get; set; }

        [JsonPropertyName("connectionid")]
        public string? Connectionid { get; set; }

        [JsonPropertyName("insightlyid")]
        public object? Insightlyid { get; set; }

        [JsonPropertyName("candidate")]
        public object? Candidate { get; set; }

        [JsonPropertyName("titlefrombisnode")]
        public string? Titlefrombisnode { get; set; }

        [JsonPropertyName("expireddate")]
        public object? Expireddate { get; set; }

        [JsonPropertyName("corporategroup")]
        public object? Corporategroup { get; set; }

        /// <summary>
        /// Plain int here, unlike the int? Company in DocumentResponseModell, so a JSON null throws
        /// and an absent key reads 0.
        /// </summary>
        [JsonPropertyName("company")]
        public int Company { get; set; }

        [JsonPropertyName("phone")]
        public string? Phone { get; set; }

        [JsonPropertyName("sisterdatabaseid")]
        public object? Sisterdatabaseid { get; set; }

        /// <summary>
        /// "_id" binds to Id; the other underscore keys below bind the same way without the
        /// underscore.
        /// </summary>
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
