/*
 * Describes one company record read from JSON, binding each property to its exact JSON key through
 * JsonPropertyName, so C# names may differ from the keys. Reference types and nullable value types
 * accept absent or null values. Plain bool, int and DateTime properties take their defaults when a
 * key is absent, but System.Text.Json throws a JsonException when the JSON holds null for them.
 * Coded fields such as industry and companytype reuse KeyValueDescription, so they expect a JSON
 * object with id, key and text rather than a bare string.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Application.Models.LimeModells
{
    public class CompanyResponseModell
    {
        /// <summary>
        /// Being DateTime?, a null or missing value leaves this null; System.Text.Json reads ISO
        /// 8601 strings into it.
        /// </summary>
        [JsonPropertyName("acd_lastupdated")]
        public DateTime? acd_lastupdated { get; set; }

        [JsonPropertyName("unittype")]
        public string? unittype { get; set; }

        [JsonPropertyName("visitingzipcode")]
        public string? visitingzipcode { get; set; }

        [JsonPropertyName("postalzipcode")]
        public string? postalzipcode { get; set; }

        [JsonPropertyName("credittemplatelastupdate")]
        public DateTime? credittemplatelastupdate { get; set; }

        [JsonPropertyName("invoiceemail")]
        public string? invoiceemail { get; set; }

        [JsonPropertyName("acd_groupname")]
        public string? acd_groupname { get; set; }

        [JsonPropertyName("fullpostaladdress")]
        public string? fullpostaladdress { get; set; }

        [JsonPropertyName("postalcity")]
        public string? postalcity { get; set; }

        /// <summary>
        /// Binding goes by the attribute's exact spelling, so the key must match the incoming JSON
        /// character for character; the bool stays false when the key is absent.
        /// </summary>
        [JsonPropertyName("foregin")]
        public bool foregin { get; set; }

        [JsonPropertyName("sisterdatabaseidtext")]
        public string? sisterdatabaseidtext { get; set; }

        [JsonPropertyName("maintrade")]
        public string? maintrade { get; set; }

        /// <summary>
        /// The C# name differs from the key, and serializing this model writes "www" again rather
        /// than "website".
        /// </summary>
        [JsonPropertyName("www")]
        public string? website { get; set; }

        /// <summary>
        /// The property is capitalised so it does not clash with the keyword double, while the JSON
        /// key stays lower case.
        /// </summary>
        [JsonPropertyName("double")]
        public string? Double { get; set; }

        /// <summary>
        /// A JSON string here fails deserialization, because KeyValueDescription must be read from
        /// an object.
        /// </summary>
        [JsonPropertyName("invoicingmethod")]
        public KeyValueDescription? invoicingmethod { get; set; }

        [JsonPropertyName("municipality")]
        public string? municipality { get; set; }

        [JsonPropertyName("acd_unittype")]
        public string? acd_unittype { get; set; }

        [JsonPropertyName("creditinfo")]
        public string? creditinfo { get; set; }

        /// <summary>
        /// int? lets a JSON null bind without error, whereas the int fields further down reject
        /// null.
        /// </summary>
        [JsonPropertyName("insightlyid")]
        public int? insightlyid { get; set; }

        [JsonPropertyName("inactive")]
        public bool inactive { get; set; }

        [JsonPropertyName("comment")]
        public string? comment { get; set; }

        [JsonPropertyName("industry")]
        public KeyValueDescription? industry { get; set; }

        [JsonPropertyName("phone")]
        public string? phone { get; set; }

        [JsonPropertyName("credittemplaterating")]
        public KeyValueDescription? credittemplaterating { get; set; }

        [JsonPropertyName("parupdate")]
        public string? parupdate { get; set; }

        [JsonPropertyName("visitingaddress2")]
        public string? visitingaddress2 { get; set; }

        /// <summary>
        /// private is a C# keyword, so the property gets a different name while the attribute keeps
        /// the JSON key.
        /// </summary>
        [JsonPropertyName("private")]
        public bool IsPrivate { get; set; }

        [JsonPropertyName("registrationno")]
        public string? registrationno { get; set; }

        [JsonPropertyName("country")]
        public string? country { get; set; }

        [JsonPropertyName("assigned_coworker")]
        public int? assigned_coworker { get; set; }

        [JsonPropertyName("acd_legalform")]
        public string? acd_legalform { get; set; }

        [JsonPropertyName("acd_maintradecode")]
        public string? acd_maintradecode { get; set; }

        [JsonPropertyName("fullvisitingaddress")]
        public string? fullvisitingaddress { get; set; }

        /// <summary>
        /// A missing key leaves DateTime.MinValue here, and a JSON null throws, unlike the nullable
        /// acd_lastupdated.
        /// </summary>
        [JsonPropertyName("created")]
        public DateTime created { get; set; }

        [JsonPropertyName("focus")]
        public KeyValueDescription? focus { get; set; }

        [JsonPropertyName("visitingcity")]
        public string? visitingcity { get; set; }

        [JsonPropertyName("sanctionlist")]
        public bool sanctionlist { get; set; }

        [JsonPropertyName("nocoworkersunit")]
        public string? nocoworkersunit { get; set; }

        [JsonPropertyName("acd_legalname")]
        public string? acd_legalname { get; set; }

        [JsonPropertyName("companytype")]
        public KeyValueDescription? companytype { get; set; }

        [JsonPropertyName("integrationcheckbox")]
        public bool integrationcheckbox { get; set; }

        [JsonPropertyName("itccategory")]
        public KeyValueDescription? itccategory { get; set; }

        [JsonPropertyName("postaladdress1")]
        public string? postaladdress1 { get; set; }

        [JsonPropertyName("invoicezip")]
        public string? invoicezip { get; set; }

        [JsonPropertyName("acd_vatno")]
        public string? acd_vatno { get; set; }

        [JsonPropertyName("name")]
        public string? name { get; set; }

        [JsonPropertyName("acd_maintrade")]
        public string? acd_maintrade { get; set; }

        [JsonPropertyName("visitingaddress1")]
        public string? visitingaddress1 { get; set; }

        [JsonPropertyName("email")]
        public string? email { get; set; }

        [JsonPropertyName("postaladdress2")]
        public string? postaladdress2 { get; set; }

        [JsonPropertyName("noemployee")]
        public string? noemployee { get; set; }

        [JsonPropertyName("acd_creditratingdescription")]
        public string? acd_creditratingdescription { get; set; }

        [JsonPropertyName("acd_unitstatus")]
        public string? acd_unitstatus { get; set; }

        [JsonPropertyName("last_updated")]
        public DateTime last_updated { get; set; }

        /// <summary>
        /// Declared as object?, so System.Text.Json stores a JsonElement that callers must inspect
        /// by its ValueKind before use.
        /// </summary>
        [JsonPropertyName("parentcompany")]
        public object? parentcompany { get; set; }

        [JsonPropertyName("assigned_coworker_sisterdb")]
        public string? assigned_coworker_sisterdb { get; set; }

        [JsonPropertyName("bisnodeid")]
        public string? bisnodeid { get; set; }

        [JsonPropertyName("acd_id")]
        public string? acd_id { get; set; }

        [JsonPropertyName("invoicecity")]
        public string? invoicecity { get; set; }

        [JsonPropertyName("acd_turnovercurrency")]
        public string? acd_turnovercurrency { get; set; }

        [JsonPropertyName("acd_creditratingvalue")]
        public string? acd_creditratingvalue { get; set; }

        /// <summary>
        /// This numeric id reads 0 when absent and rejects a quoted number under default options,
        /// while sisterdatabaseidtext carries a text form separately.
        /// </summary>
        [JsonPropertyName("sisterdatabaseid")]
        public int sisterdatabaseid { get; set; }

        [JsonPropertyName("formername")]
        public string? formername { get; set; }

        [JsonPropertyName("invoice1")]
        public string? invoice1 { get; set; }

        [JsonPropertyName("epcid")]
        public string? epcid { get; set; }

        [JsonPropertyName("companystatus")]
        public string? companystatus { get; set; }

        [JsonPropertyName("parentcompanybisnode")]
        public string? parentcompanybisnode { get; set; }

        /// <summary>
        /// The underscore-prefixed keys from here down keep their underscores in both the JSON and
        /// the C# names; all six are non-nullable, so each must be a non-null value when present.
        /// </summary>
        [JsonPropertyName("_id")]
        public int _id { get; set; }

        [JsonPropertyName("_timestamp")]
        public DateTime _timestamp { get; set; }

        [JsonPropertyName("_descriptive")]
        public string? _descriptive { get; set; }

        /// <summary>
        /// An absent key yields 0, which can't be told apart from a real 0 without checking the raw
        /// JSON.
        /// </summary>
        [JsonPropertyName("_updateduser")]
        public int _updateduser { get; set; }

        [JsonPropertyName("_createduser")]
        public int _createduser { get; set; }

        [JsonPropertyName("_createdtime")]
        public DateTime _createdtime { get; set; }
    }
}
