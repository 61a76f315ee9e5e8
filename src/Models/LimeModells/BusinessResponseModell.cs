/*
 * Receives one business record from a JSON response, binding each property to its JSON key with
 * JsonPropertyName, including snake_case and underscore-prefixed keys. Unlike the agreement model,
 * every property is nullable, so absent keys and JSON nulls leave null instead of defaults or
 * exceptions. Fields with known shapes are typed as strings, numbers, booleans, dates or
 * KeyValueDescription objects, and the rest are declared as object and keep whatever JSON value
 * arrives.
 */
using System.Text.Json.Serialization;

namespace Application.Models.LimeModells
{
    public class BusinessResponseModell
    {
        [JsonPropertyName("jobgroup")]
        public string? Jobgroup { get; set; }

        /// <summary>
        /// System.Text.Json stores a JSON value bound to an object property as a JsonElement, so
        /// Startdate and the other object-typed fields must be read through its ValueKind and
        /// getters, not cast to DateTime or string.
        /// </summary>
        [JsonPropertyName("startdate")]
        public object? Startdate { get; set; }

        /// <summary>
        /// A plain JSON number, bound separately from the probability key further down, which is an
        /// object; nothing here derives one from the other.
        /// </summary>
        [JsonPropertyName("probability_new")]
        public double? ProbabilityNew { get; set; }

        [JsonPropertyName("readyforcandidatesearch")]
        public object? Readyforcandidatesearch { get; set; }

        [JsonPropertyName("worklocation")]
        public string? Worklocation { get; set; }

        [JsonPropertyName("fieldglassbu")]
        public string? Fieldglassbu { get; set; }

        [JsonPropertyName("jobpostingtitle")]
        public string? Jobpostingtitle { get; set; }

        /// <summary>
        /// Must be a JSON number that fits in int; a value with a fraction or beyond Int32 range
        /// makes deserialization throw.
        /// </summary>
        [JsonPropertyName("pxassignmentid")]
        public int? Pxassignmentid { get; set; }

        [JsonPropertyName("buyerreference")]
        public string? Buyerreference { get; set; }

        /// <summary>
        /// Nested JSON objects map to KeyValueDescription, and a JSON null leaves the property
        /// null, so check it before reading its members.
        /// </summary>
        [JsonPropertyName("competence")]
        public KeyValueDescription? Competence { get; set; }

        [JsonPropertyName("servicetype")]
        public string? Servicetype { get; set; }

        [JsonPropertyName("lastquotedate")]
        public object? Lastquotedate { get; set; }

        [JsonPropertyName("products")]
        public KeyValueDescription? Products { get; set; }

        [JsonPropertyName("prolongedto")]
        public object? Prolongedto { get; set; }

        /// <summary>
        /// Dates must arrive as ISO 8601 strings for System.Text.Json to parse them; any other
        /// format throws rather than yielding null.
        /// </summary>
        [JsonPropertyName("created_date")]
        public DateTime? CreatedDate { get; set; }

        /// <summary>
        /// Each array element is bound to object and so becomes a JsonElement, and a JSON null for
        /// the whole array leaves the list null, not empty.
        /// </summary>
        [JsonPropertyName("wonlostreason")]
        public List<object>? Wonlostreason { get; set; }

        [JsonPropertyName("deliveryend")]
        public object? Deliveryend { get; set; }

        [JsonPropertyName("consultant")]
        public object? Consultant { get; set; }

        [JsonPropertyName("projectstartdate")]
        public object? Projectstartdate { get; set; }

        [JsonPropertyName("coworker2")]
        public object? Coworker2 { get; set; }

        [JsonPropertyName("lostreasontext")]
        public string? Lostreasontext { get; set; }

        [JsonPropertyName("legalentity")]
        public string? Legalentity { get; set; }

        [JsonPropertyName("competenceunit")]
        public object? Competenceunit { get; set; }

        [JsonPropertyName("agreement")]
        public object? Agreement { get; set; }

        [JsonPropertyName("last_updated")]
        public DateTime? LastUpdated { get; set; }

        [JsonPropertyName("name")]
        public string? Name { get; set; }

        [JsonPropertyName("insightlyid")]
        public int? Insightlyid { get; set; }

        [JsonPropertyName("person")]
        public object? Person { get; set; }

        [JsonPropertyName("projectstart")]
        public object? Projectstart { get; set; }

        /// <summary>
        /// person_sisterdb is a separate key from person: the first is kept as text, the second as
        /// an untyped object, and neither is filled from the other.
        /// </summary>
        [JsonPropertyName("person_sisterdb")]
        public string? PersonSisterdb { get; set; }

        [JsonPropertyName("businesstype")]
        public KeyValueDescription? Businesstype { get; set; }

        [JsonPropertyName("respondbydate")]
        public DateTime? Respondbydate { get; set; }

        [JsonPropertyName("labortype")]
        public string? Labortype { get; set; }

        [JsonPropertyName("neworprolongation")]
        public KeyValueDescription? Neworprolongation { get; set; }

        [JsonPropertyName("leaddate")]
        public object? Leaddate { get; set; }

        [JsonPropertyName("projectend")]
        public object? Projectend { get; set; }

        [JsonPropertyName("resourceplaced")]
        public object? Resourceplaced { get; set; }

        [JsonPropertyName("positionsrequested")]
        public string? Positionsrequested { get; set; }

        [JsonPropertyName("sigmacorporation")]
        public int? Sigmacorporation { get; set; }

        [JsonPropertyName("company")]
        public int? Company { get; set; }

        /// <summary>
        /// Likewise, sigmacorporation arrives as an int? while sigmacorporation_sisterdb is a
        /// string, and both are stored independently.
        /// </summary>
        [JsonPropertyName("sigmacorporation_sisterdb")]
        public string? SigmacorporationSisterdb { get; set; }

        [JsonPropertyName("quotesent")]
        public object? Quotesent { get; set; }

        [JsonPropertyName("coworker_sisterdb")]
        public string? CoworkerSisterdb { get; set; }

        /// <summary>
        /// Booleans must be JSON true or false; a quoted "true" string is not accepted and makes
        /// deserialization throw.
        /// </summary>
        [JsonPropertyName("primarycurrency")]
        public bool? Primarycurrency { get; set; }

        [JsonPropertyName("joblevel")]
        public string? Joblevel { get; set; }

        [JsonPropertyName("currency")]
        public KeyValueDescription? Currency { get; set; }

        /// <summary>
        /// URL fields stay as strings and are not validated or parsed into Uri objects here.
        /// </summary>
        [JsonPropertyName("profiler_url_jobs")]
        public string? ProfilerUrlJobs { get; set; }

        [JsonPropertyName("businessunit")]
        public object? Businessunit { get; set; }

        [JsonPropertyName("jobfamily")]
        public string? Jobfamily { get; set; }

        [JsonPropertyName("corporategroup")]
        public object? Corporategroup { get; set; }

        [JsonPropertyName("generalagreement")]
        public object? Generalagreement { get; set; }

        [JsonPropertyName("procurement")]
        public bool? Procurement { get; set; }

        [JsonPropertyName("profiler_url")]
        public string? ProfilerUrl { get; set; }

        [JsonPropertyName("site")]
        public string? Site { get; set; }

        [JsonPropertyName("desc")]
        public string? Desc { get; set; }

        [JsonPropertyName("assignment2")]
        public object? Assignment2 { get; set; }

        [JsonPropertyName("jobcode")]
        public string? Jobcode { get; set; }

        /// <summary>
        /// The attribute string, not the property name, must match the JSON key, so renaming
        /// Businesstatus keeps the binding while editing the string breaks it.
        /// </summary>
        [JsonPropertyName("businesstatus")]
        public KeyValueDescription? Businesstatus { get; set; }

        [JsonPropertyName("publishtoprofiler")]
        public bool? Publishtoprofiler { get; set; }

        [JsonPropertyName("coworker")]
        public int? Coworker { get; set; }

        /// <summary>
        /// Region, Company, Coworker and the other int? ids hold raw numbers; nothing here resolves
        /// them to records.
        /// </summary>
        [JsonPropertyName("region")]
        public int? Region { get; set; }

        [JsonPropertyName("parentbusiness")]
        public object? Parentbusiness { get; set; }

        [JsonPropertyName("sisterdatabaseid")]
        public int? Sisterdatabaseid { get; set; }

        [JsonPropertyName("publishedtoprofiler")]
        public bool? Publishedtoprofiler { get; set; }

        [JsonPropertyName("jobarea")]
        public string? Jobarea { get; set; }

        [JsonPropertyName("fieldglasstatus")]
        public string? Fieldglasstatus { get; set; }

        [JsonPropertyName("buyer")]
        public string? Buyer { get; set; }

        [JsonPropertyName("likelyorder")]
        public string? Likelyorder { get; set; }

        [JsonPropertyName("segment")]
        public string? Segment { get; set; }

        [JsonPropertyName("enddate")]
        public DateTime? Enddate { get; set; }

        [JsonPropertyName("employmentlevel")]
        public string? Employmentlevel { get; set; }

        [JsonPropertyName("industry")]
        public KeyValueDescription? Industry { get; set; }

        [JsonPropertyName("linktojobpost")]
        public string? Linktojobpost { get; set; }

        [JsonPropertyName("consultantbroker")]
        public object? Consultantbroker { get; set; }

        [JsonPropertyName("closeddate")]
        public DateTime? Closeddate { get; set; }

        [JsonPropertyName("location")]
        public string? Location { get; set; }

        [JsonPropertyName("yespartner")]
        public bool? Yespartner { get; set; }

        [JsonPropertyName("probability")]
        public KeyValueDescription? Probability { get; set; }

        [JsonPropertyName("contactinfo")]
        public string? Contactinfo { get; set; }

        [JsonPropertyName("secret")]
        public bool? Secret { get; set; }

        [JsonPropertyName("period")]
        public string? Period { get; set; }

        [JsonPropertyName("services")]
        public KeyValueDescription? Services { get; set; }

        [JsonPropertyName("prospectdate")]
        public object? Prospectdate { get; set; }

        /// <summary>
        /// Generelagreementvalue and the other object-typed fields nearby also keep their raw
        /// JsonElement, and no numeric or date conversion is attempted.
        /// </summary>
        [JsonPropertyName("generelagreementvalue")]
        public object? Generelagreementvalue { get; set; }

        [JsonPropertyName("relatedcurrency")]
        public object? Relatedcurrency { get; set; }

        [JsonPropertyName("campaign")]
        public object? Campaign { get; set; }

        [JsonPropertyName("department")]
        public object? Department { get; set; }

        [JsonPropertyName("jobpostingid")]
        public string? Jobpostingid { get; set; }

        /// <summary>
        /// Id is int? here while the agreement model uses int, so a missing _id shows up as null
        /// instead of 0.
        /// </summary>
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

        /// <summary>
        /// Createdtime, like Timestamp, is a nullable DateTime and follows the same ISO 8601
        /// parsing rule as the other dates.
        /// </summary>
        [JsonPropertyName("_createdtime")]
        public DateTime? Createdtime { get; set; }
    }
}
