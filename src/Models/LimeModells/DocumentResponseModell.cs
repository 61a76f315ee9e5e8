/*
 * Describes one document record read from JSON, together with KeyValueDescription, the id/key/text
 * shape that several models share for coded values. Every value-type property in
 * DocumentResponseModell is nullable, so a null or missing key leaves null instead of throwing or
 * defaulting to 0 or false. Fields of unfixed shape are object? and stay as raw JsonElement
 * values.
 */
using System;
using System.Text.Json.Serialization;

namespace Application.Models.LimeModells
{
    public class DocumentResponseModell
    {
        [JsonPropertyName("coworker_sisterdb")]
        public string? CoworkerSisterdb { get; set; }

        [JsonPropertyName("documentno")]
        public object? Documentno { get; set; }

        [JsonPropertyName("secretdocument")]
        public object? Secretdocument { get; set; }

        [JsonPropertyName("visiblefor")]
        public KeyValueDescription? Visiblefor { get; set; }

        [JsonPropertyName("consultant")]
        public object? Consultant { get; set; }

        [JsonPropertyName("campaign")]
        public object? Campaign { get; set; }

        /// <summary>
        /// Company, Person, Document and Coworker hold numeric ids as int?, not nested objects.
        /// </summary>
        [JsonPropertyName("company")]
        public int? Company { get; set; }

        [JsonPropertyName("latestversion")]
        public bool? Latestversion { get; set; }

        [JsonPropertyName("pub")]
        public bool? Pub { get; set; }

        [JsonPropertyName("version")]
        public object? Version { get; set; }

        [JsonPropertyName("type")]
        public KeyValueDescription? Type { get; set; }

        [JsonPropertyName("department")]
        public object? Department { get; set; }

        [JsonPropertyName("link")]
        public string? Link { get; set; }

        [JsonPropertyName("person")]
        public int? Person { get; set; }

        [JsonPropertyName("business")]
        public object? Business { get; set; }

        /// <summary>
        /// Dates here are object? rather than DateTime?, so they are not parsed; callers read the
        /// JsonElement themselves.
        /// </summary>
        [JsonPropertyName("enddate")]
        public object? Enddate { get; set; }

        [JsonPropertyName("signeddocument")]
        public bool? Signeddocument { get; set; }

        [JsonPropertyName("document")]
        public int? Document { get; set; }

        [JsonPropertyName("coworker")]
        public int? Coworker { get; set; }

        [JsonPropertyName("agreement")]
        public object? Agreement { get; set; }

        [JsonPropertyName("comment")]
        public string? Comment { get; set; }

        [JsonPropertyName("startdate")]
        public object? Startdate { get; set; }

        [JsonPropertyName("whiteboard")]
        public object? Whiteboard { get; set; }

        [JsonPropertyName("candidate")]
        public object? Candidate { get; set; }

        [JsonPropertyName("inactivegba")]
        public bool? Inactivegba { get; set; }

        [JsonPropertyName("helpdesk")]
        public object? Helpdesk { get; set; }

        /// <summary>
        /// bool? keeps "not given" distinct from false, which plain bool fields elsewhere cannot
        /// do.
        /// </summary>
        [JsonPropertyName("secret")]
        public bool? Secret { get; set; }

        [JsonPropertyName("assignment")]
        public object? Assignment { get; set; }

        [JsonPropertyName("sisterdatabaseid")]
        public object? Sisterdatabaseid { get; set; }

        [JsonPropertyName("_id")]
        public int? Id { get; set; }

        [JsonPropertyName("_timestamp")]
        public DateTime? Timestamp { get; set; }

        [JsonPropertyName("_descriptive")]
        public string? Descriptive { get; set; }

        [JsonPropertyName("_updateduser")]
        public int? Updateduser { get; set; }

        [JsonPropertyName("_createduser")]
        public int? Createduser { get; set; }

        [JsonPropertyName("_createdtime")]
        public DateTime? Createdtime { get; set; }
    }

    /// <summary>
    /// Shared by the company, person and document models for coded values; it must arrive as a JSON
    /// object.
    /// </summary>
    public class KeyValueDescription
    {
        [JsonPropertyName("id")]
        public int id { get; set; }

        [JsonPropertyName("key")]
        public string? key { get; set; }

        [JsonPropertyName("text")]
        public string? text { get; set; }
    }
}
