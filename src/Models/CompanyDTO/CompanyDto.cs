using System.Text.Json;
using System.Text.Json.Serialization;

namespace Application.Models.CompanyDTO
{
    /// <summary>
    /// Company summary. Equals and GetHashCode take in all four fields.
    /// </summary>
    public class CompanyDto
    {
        [JsonPropertyName("lime-id")]
        public required int LimeId { get; set; }

        [JsonPropertyName("name")]
        public required string CompanyName { get; set; }

        [JsonPropertyName("status")]
        public string Status { get; set; } = "";

        [JsonPropertyName("calloff-relations")]
        public List<Guid> CalloffRelations { get; set; } = [];

        public override bool Equals(object? obj)
        {
            CompanyDto c = (obj as CompanyDto)!;
            // The list is compared with List.Equals, which is reference equality, so two DTOs with
            // equal but separate lists are not equal.
            return c != null && this.LimeId == c.LimeId && this.CompanyName == c.CompanyName && this.Status == c.Status && this.CalloffRelations.Equals(c.CalloffRelations);
        }

        public override int GetHashCode()
        {
            // The hash uses the list reference, which matches the reference comparison in Equals.
            return HashCode.Combine(LimeId, CompanyName, Status, CalloffRelations);
        }
    }
}
