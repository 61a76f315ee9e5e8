/*
 * Pairs a required company id and name into one option: two options are equal only when both
 * values match, and the hash combines the same two values.
 */
namespace Application.Models.CompanyDTO
{
    public class SelectCompanyOptionDto
    {
        public required int CompanyId { get; set; }
        public required string CompanyName { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as SelectCompanyOptionDto;
            return other is not null && CompanyId == other.CompanyId && CompanyName == other.CompanyName;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(CompanyId, CompanyName);
        }
    }
}
