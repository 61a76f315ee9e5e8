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
            // The lists are compared element by element, in order.
            return c != null && this.LimeId == c.LimeId && this.CompanyName == c.CompanyName && this.Status == c.Status && this.CalloffRelations.SequenceEqual(c.CalloffRelations);
        }

        public override int GetHashCode()
        {
            // The hash folds in the list's elements, which matches the element comparison in Equals.
            return CalloffRelations.Aggregate(HashCode.Combine(LimeId, CompanyName, Status), HashCode.Combine);
        }
    }
}
