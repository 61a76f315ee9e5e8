/*
 * Builds a query body that serializes to JSON with responseFormat, limetype, filter and limit
 * keys, and models the objects that come back. LimeQueryWrapper<T> nests the object template T
 * inside LimeResponseFormat<T>. LimeFilter combines LimeExpression items under one operator taken
 * from the LimeOperations constants. LimeQueryResponse<T> receives the returned objects.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Application.Models.LimeModells.Query
{
    public class LimeQueryWrapper<T> where T : class
    {
        [JsonPropertyName("responseFormat")]
        public required LimeResponseFormat<T> LimeResponseFormat { get; set; }

        /// <summary>
        /// required forces every object initializer to assign this, so the string.Empty initializer
        /// is replaced by the caller's value.
        /// </summary>
        [JsonPropertyName("limetype")]
        public required string LimeType { get; set; } = string.Empty;

        /// <summary>
        /// Left null unless set, in which case the "filter" key is written as null.
        /// </summary>
        [JsonPropertyName("filter")]
        public LimeFilter? LimeFilters { get; set; } = null;

        /// <summary>
        /// Being required, this must be assigned in the initializer, so the caller's value replaces
        /// 10.
        /// </summary>
        [JsonPropertyName("limit")]
        public required int Limit { get; set; } = 10;
    }

    public class LimeResponseFormat<T> where T : class
    {
        [JsonPropertyName("object")]
        public required T LimeObject { get; set; }
    }

    public class LimeFilter
    {
        /// <summary>
        /// Defaults to OR, so the expressions match when any one of them holds unless this is
        /// changed to AND.
        /// </summary>
        [JsonPropertyName("op")]
        public string Operation { get; set; } = LimeOperations.OR;

        [JsonPropertyName("exp")]
        public List<LimeExpression>? LimeExpressions { get; set; }
    }

    public class LimeExpression
    {
        [JsonPropertyName("key")]
        public string Key { get; set; } = string.Empty;

        [JsonPropertyName("op")]
        public string Operation { get; set; } = string.Empty;

        /// <summary>
        /// Each field serializes as a string, so a numeric comparison value must be formatted as
        /// text first.
        /// </summary>
        [JsonPropertyName("exp")]
        public string Expression { get; set; } = string.Empty;
    }

    public class LimeOperations
    {
        /// <summary>
        /// These strings are written as-is into the "op" fields, so their exact text is what the
        /// query carries.
        /// </summary>
        public const string AND = "AND";
        public const string OR = "OR";
        public const string LIKE_OR_EQUALS = "=?";
        public const string EQUALS = "=";
        public const string GREATER = ">";
        public const string GREATER_OR_EQUALS = ">=";
        public const string IN = "IN";
        public const string LESS = "<";
        public const string LESSER_OR_EQUALS = "<=";
        public const string CONTAINS = "?";
        public const string NOT_EQUALS = "!=";
        public const string NEGATE = "!";
    }

    public class LimeCompanyObject
    {
        [JsonPropertyName("_id")]
        public int Id { get; set; } = 0;

        [JsonPropertyName("inactive")]
        public bool Inactive { get; set; } = false;

        [JsonPropertyName("registrationno")]
        public string OrganizationId { get; set; } = string.Empty;

        [JsonPropertyName("name")]
        public string Name { get; set; } = string.Empty;
    }

    public class LimeAgreementObject
    {
        [JsonPropertyName("id")]
        public int Id { get; set; } = 0;

        /// <summary>
        /// Person and Coworker have no initializer, so they serialize as null until set.
        /// </summary>
        [JsonPropertyName("person")]
        public LimePersonObject Person { get; set; }

        [JsonPropertyName("coworker")]
        public LimePersonObject Coworker { get; set; }

        [JsonPropertyName("typeofagreement")]
        public string Type { get; set; } = "";

        [JsonPropertyName("servicearea")]
        public string ServiceArea { get; set; } = string.Empty;

        [JsonPropertyName("startdate")]
        public string StartDate { get; set; } = string.Empty;

        [JsonPropertyName("enddate")]
        public string EndDate { get; set; } = string.Empty;

        [JsonPropertyName("comment")]
        public string Comment { get; set; } = string.Empty;
    }

    public class LimePersonObject
    {
        /// <summary>
        /// All three are nullable and start null, so unset fields serialize as null.
        /// </summary>
        [JsonPropertyName("id")]
        public int? Id { get; set; } = null;

        [JsonPropertyName("name")]
        public string? Name { get; set; } = null;

        [JsonPropertyName("email")]
        public string? Email { get; set; } = null;
    }

    public class LimeQueryResponse<T>
    {
        [JsonPropertyName("objects")]
        public List<T> Objects { get; set; } = [];
    }
}
