/*
 * Holds agreement data: AgreementDTO is read from and written to JSON under fixed lowercase names,
 * AgreementQueryRequest carries a required company id plus two optional strings, and
 * SelectAgreementOptionDto renders its non-empty fields as display text. Both DTO classes compare
 * many fields in Equals but hash on Id alone. Equal instances always share an Id, so they always
 * share a hash.
 */
using Application.Models.LimeModells;
using System.Text.Json.Serialization;

namespace Application.Models.AgreementDto
{
    public class AgreementDTO
    {
        /// <summary>
        /// The JsonPropertyName attributes fix each wire name apart from the C# name, so renaming a
        /// property does not change the JSON it reads or writes.
        /// </summary>
        [JsonPropertyName("id")]
        public required int Id { get; set; }

        [JsonPropertyName("startdate")]
        public DateTime StartDate { get; set; }


        [JsonPropertyName("assessedvalue")]
        public int AssessedValue { get; set; }

        [JsonPropertyName("active")]
        public bool Active { get; set; }

        [JsonPropertyName("agreementoriginal")]
        public string AgreementOriginal { get; set; }

        /// <summary>
        /// The wire name differs from the property name: this value travels as typeofagreement.
        /// </summary>
        [JsonPropertyName("typeofagreement")]
        public string Type { get; set; } = "";

        [JsonPropertyName("access")]
        public KeyValueDescription Access { get; set; }

        [JsonPropertyName("coworkercreatedby")]
        public int CoworkerCreatedBy { get; set; }

        [JsonPropertyName("enddate")]
        public DateTime EndDate { get; set; }

        [JsonPropertyName("company")]
        public int Company { get; set; }

        [JsonPropertyName("servicearea")]
        public string ServiceArea { get; set; }

        /// <summary>
        /// The JSON name sigmacorporation differs from the property name SigmaCompany, so a search
        /// by one name will not find the other.
        /// </summary>
        [JsonPropertyName("sigmacorporation")]

        public int SigmaCompany { get; set; }

        /// <summary>
        /// Every listed property must match, so two agreements with the same Id but one differing
        /// field are unequal. A null or non-AgreementDTO argument fails the as-cast and yields
        /// false.
        /// </summary>
        public override bool Equals(object? obj)
        {
            var other = obj as AgreementDTO;
            return other is not null &&
                Id == other.Id &&
                StartDate == other.StartDate &&
                AssessedValue == other.AssessedValue &&
                Active == other.Active &&
                AgreementOriginal == other.AgreementOriginal &&
                Access == other.Access &&
                CoworkerCreatedBy == other.CoworkerCreatedBy &&
                EndDate == other.EndDate &&
                Company == other.Company &&
                ServiceArea == other.ServiceArea &&
                Type == other.Type &&
                SigmaCompany.Equals(other.SigmaCompany); 
        }

        /// <summary>
        /// Equals requires matching Ids, so equal agreements always hash alike. Different
        /// agreements with one Id only collide.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(Id);
        }
    }

    public class AgreementQueryRequest
    {
        public required int CompanyLimeId { get; set; }
        /// <summary>
        /// Both strings default to empty rather than null, so unset values read as empty strings.
        /// </summary>
        public string ServiceArea { get; set; } = string.Empty;
        public string LimeAgreementId { get; set; } = string.Empty;
    }

    public class SelectAgreementOptionDto
    {
        public required int Id { get; set; }
        public required string ServiceArea { get; set; }
        public PersonDTO? Person { get; set; }
        public PersonDTO? Coworker { get; set; }
        public string Type { get; set; } = string.Empty;
        /// <summary>
        /// Unset dates default to the widest range, MinValue for the start and MaxValue for the
        /// end, rather than null.
        /// </summary>
        public DateTime StartDate { get; set; } = DateTime.MinValue;
        public DateTime EndDate { get; set; } = DateTime.MaxValue;
        public string Comment { get; set; } = string.Empty;


        /// <summary>
        /// Person and Coworker are compared by Id alone through null-conditional access. Two
        /// missing persons match, and other PersonDTO fields are ignored.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj is not SelectAgreementOptionDto other) { return false; }
            return Id == other.Id &&
            ServiceArea == other.ServiceArea &&
            Type == other.Type &&
            StartDate == other.StartDate &&
            EndDate == other.EndDate &&
            Comment == other.Comment &&
            Person?.Id == other.Person?.Id &&
            Coworker?.Id == other.Coworker?.Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }

        /// <summary>
        /// Adds a labelled, bracketed part only for each non-empty field, in the fixed order Type,
        /// Service Area, Contact, Coworker, and joins the parts with commas. For example, Type A
        /// and ServiceArea B with no people give "Type: [A], Service Area: [B]". An option with
        /// nothing set gives an empty string.
        /// </summary>
        public string FormatForDisplay()
        {
            var parts = new List<string>();

            if (!string.IsNullOrEmpty(Type))
            {
                parts.Add($"Type: [{Type}]");
            }

            if (!string.IsNullOrEmpty(ServiceArea))
            {
                parts.Add($"Service Area: [{ServiceArea}]");
            }

            if (Person != null && !string.IsNullOrEmpty(Person.Name))
            {
                parts.Add($"Contact: [{Person.Name}]");
            }

            if (Coworker != null && !string.IsNullOrEmpty(Coworker.Name))
            {
                parts.Add($"Coworker: [{Coworker.Name}]");
            }

            return string.Join(", ", parts);
        }

        /// <summary>
        /// Uses the same fields and order as FormatForDisplay, but each part ends with a period and
        /// parts are joined by a bare pipe. The same example gives "Type: A.|Service Area: B.".
        /// </summary>
        public string FormatDisplayView()
        {
            var parts = new List<string>();

            if (!string.IsNullOrEmpty(Type))
            {
                parts.Add($"Type: {Type}.");
            }

            if (!string.IsNullOrEmpty(ServiceArea))
            {
                parts.Add($"Service Area: {ServiceArea}.");
            }

            if (Person != null && !string.IsNullOrEmpty(Person.Name))
            {
                parts.Add($"Contact: {Person.Name}.");
            }

            if (Coworker != null && !string.IsNullOrEmpty(Coworker.Name))
            {
                parts.Add($"Coworker: {Coworker.Name}.");
            }

            return string.Join("|", parts);
        }
    }
}
