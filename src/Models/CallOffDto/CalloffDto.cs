/*
 * Carries a call-off and checks it for saving or publishing. CalloffCreateDto holds the editable
 * fields with attribute checks and keeps the deadline as a separate date and time, exposed
 * together as one UTC value through Deadline. CalloffDto adds an id, a creation time and CV
 * contributions, and runs cross-field rules in Validate that tighten when IsPublish is set. The
 * nested attachment, contribution, competence, requirement and role types define value equality.
 * Parent comparisons reach that equality through Equals and SequenceEqual.
 */
using Application.Constants;
using System.ComponentModel.DataAnnotations;
using System.Text;

namespace Application.Models.CallOffDto
{
    public class CalloffAttachmentDto
    {
        public Guid Id { get; set; }
        public string ETag { get; set; } = string.Empty;
        public string? ContentType { get; set; }
        public required AttachmentType Type { get; set; }
        public string? FileName { get; set; }
        public bool Selected { get; set; } = false;

        /// <summary>
        /// Hashes only Type and FileName, both of which Equals compares, so equal attachments
        /// always hash alike. Id and ETag take part in neither, so two attachments with different
        /// Ids are equal when the compared fields match.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(Type, FileName);
        }

        public override bool Equals(object? obj)
        {
            var other = obj as CalloffAttachmentDto;
            return other is not null &&
                Type == other.Type &&
                Selected == other.Selected &&
                FileName == other.FileName &&
                ContentType == other.ContentType;
        }
    }
    public class CalloffCreateDto
    {
        public int LimeCompanyId { get; set; }
        /// <summary>
        /// Required rejects null, empty and whitespace-only names.
        /// </summary>
        [Required(ErrorMessage = "Customer/Organisation is required")]
        public string? LimeCompanyName { get; set; }
        /// <summary>
        /// The default 0 is outside the range, so an agreement id of at least 1 must be set before
        /// attribute validation passes.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "Please select a valid agreement")]
        public int LimeAgreementId { get; set; }
        public string? LimeAgreementDescription { get; set; }
        /// <summary>
        /// Reference must be present and between 1 and 256 characters long.
        /// </summary>
        [Required, StringLength(256, MinimumLength = 1)]
        public string? Reference { get; set; }
        public CalloffStatus Status { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string? Location { get; set; }
        public WorkType? WorkType { get; set; }
        public decimal? MaxPrice { get; set; }
        public string? Notes { get; set; }
        public bool HasPenalty { get; set; }
        public string? Penalty { get; set; }
        public string? Restrictions { get; set; }
        public string? LinkToCallOff { get; set; }
        public bool SingleCvSubmit { get; set; }
        public List<ConsultantRequirementDto>? ConsultantRequirements { get; set; }

        // This is a flag to distinguish between an assigment being saved or published
        public bool IsPublish { get; set; } = false;

        // This field combines the date and time into one to facilitate filtering
        public DateTime? Deadline
        {
            // Builds midnight of DeadlineDate with Kind Utc, then adds the time of day,
            // e.g. 2024-05-10 plus 14:30 gives 2024-05-10 14:30 UTC.
            get
            {
                // Both parts must be set. If either is missing, the combined deadline is null even
                // though the other part holds a value.
                if (DeadlineDate.HasValue && DeadlineTime.HasValue)
                {
                    var dt = new DateTime(DeadlineDate.Value.Year, DeadlineDate.Value.Month, DeadlineDate.Value.Day, 0, 0, 0, DateTimeKind.Utc);
                    return dt.AddTicks(DeadlineTime.Value.Ticks);
                }
                return null;
            }
            set
            {
                if (value.HasValue)
                {
                    // ConvertTimeToUtc treats a Local or Unspecified value as local time and
                    // leaves a Utc value unchanged, so the stored date and time are in UTC and
                    // the getter returns them with Kind Utc.
                    value = TimeZoneInfo.ConvertTimeToUtc(value.Value);
                    // The split happens after conversion, so the stored day is the UTC day. For
                    // example, a local 00:30 in a zone two hours ahead of UTC is stored as 22:30
                    // on the previous day.
                    DeadlineDate = value.Value.Date;
                    DeadlineTime = TimeOnly.FromDateTime(value.Value);
                }
                else
                {
                    DeadlineDate = null;
                    DeadlineTime = null;
                }
            }
        }
        public DateTime? DeadlineDate
        {
            get; set;

        }

        public TimeOnly? DeadlineTime
        {
            get; set;
        }

        /// <summary>
        /// Both counts default to 0 rather than null, so a publish that never sets them fails the
        /// greater-than-zero checks in Validate.
        /// </summary>
        public int? OccupancyRate { get; set; } = 0;
        public int? NumberOfConsultants { get; set; } = 0;

        /// <summary>
        /// The lists start empty, never null, so they can be added to or enumerated without a null
        /// check.
        /// </summary>
        public List<CalloffAttachmentDto> Attachments { get; set; } = new List<CalloffAttachmentDto>();
        public List<CalloffFileContributionDto> AttachmentContributions { get; set; } = new List<CalloffFileContributionDto>();
    }

    public class CalloffDto : CalloffCreateDto, IValidatableObject
    {
        public Guid Id { get; set; }
        public DateTime Created { get; set; }

        public List<CalloffFileContributionDto> CvContributions { get; set; } = new List<CalloffFileContributionDto>();

        /// <summary>
        /// Works as an iterator: the checks run only as results are enumerated. Each failing rule
        /// yields its own result, tagged with the member names it concerns. The first three rules
        /// hold for drafts too; the rest apply only when IsPublish is set.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // DateTime.Today is local midnight, so a deadline anywhere on today's date passes.
            // Only a date before today fails.
            if (DeadlineDate.HasValue && DeadlineDate.Value < DateTime.Today)
            {
                yield return new ValidationResult(
                    "Deadline should be a future date.",
                    new[] { nameof(DeadlineDate) });
            }

            // Only a start strictly after the end fails. Equal dates, or a missing date, pass this
            // rule.
            if (StartDate.HasValue && EndDate.HasValue && StartDate.Value > EndDate.Value)
            {
                yield return new ValidationResult(
                    "Start Date cannot be later than End Date.",
                    new[] { nameof(StartDate), nameof(EndDate) });
            }

            // A penalty text is needed only when HasPenalty is set; without the flag it may stay
            // empty.
            if (HasPenalty && string.IsNullOrEmpty(Penalty))
            {
                yield return new ValidationResult(
                    "Penalty information is required.",
                    new[] { nameof(Penalty) });
            }

            // If IsPublish is true, all of the fields from Location to Number of consultants are mandatory.
            if (IsPublish)
            {
                if (string.IsNullOrEmpty(Location))
                {
                    yield return new ValidationResult("Location is required for publishing.", new[] { nameof(Location) });
                }

                if (WorkType == null)
                {
                    yield return new ValidationResult(
                        "WorkType is required for publishing.", new[] { nameof(WorkType) });
                }

                if (OccupancyRate <= 0)
                {
                    yield return new ValidationResult(
                        "OccupancyRate is required and must be greater than 0 for publishing.",
                        new[] { nameof(OccupancyRate) });
                }

                if (NumberOfConsultants <= 0)
                {
                    yield return new ValidationResult(
                        "Number of Consultants is required for publishing.", new[] { nameof(NumberOfConsultants) });
                }

                // Date and time are checked separately, so publishing with neither set yields two
                // results.
                if (!DeadlineDate.HasValue)
                {
                    yield return new ValidationResult(
                        "Deadline date is required for publishing.", new[] { nameof(DeadlineDate) });
                }

                if (!DeadlineTime.HasValue)
                {
                    yield return new ValidationResult(
                        "Deadline time is required for publishing.", new[] { nameof(DeadlineTime) });
                }

                if (StartDate == null || EndDate == null)
                {
                    yield return new ValidationResult(
                    "Start and End dates are required for publishing.",
                    new[] { nameof(StartDate), nameof(EndDate) });
                }

                // This check and the next block exclude each other. A null or empty list yields
                // only the missing-role result, while a non-empty list goes on to the competence
                // check.
                if (ConsultantRequirements is null || ConsultantRequirements.Count == 0)
                {
                    yield return new ValidationResult(
                    "One Role at least is required for publishing", new[] { nameof(ConsultantRequirements) });
                }

                if (ConsultantRequirements != null && ConsultantRequirements.Count > 0)
                {
                    // Collects one line per requirement whose Competence is null and reports them
                    // together as one result. For example, two such roles give one result of two
                    // lines. A requirement with no Role prints an empty role name.
                    StringBuilder competenceErrors = new StringBuilder();

                    foreach (var requirement in ConsultantRequirements)
                    {
                        if (requirement.Competence == null)
                        {
                            competenceErrors.AppendLine($"The Role {requirement.Role?.Role} must have at least one competence for publishing. ");
                        }
                    }

                    if (competenceErrors.Length > 0)
                    {
                        yield return new ValidationResult(
                            competenceErrors.ToString(),
                            new[] { nameof(ConsultantRequirements) });
                    }
                }
            }
        }
    }
    public class CalloffFileContributionDto
    {
        public DateTime Created { get; set; }
        public string AuthorEmail { get; set; } = "";
        public string AuthorName { get; set; } = "";
        public string? Notes { get; set; }
        public AttachmentType Type { get; set; }
        public ICollection<CalloffAttachmentDto> Files { get; set; } = new List<CalloffAttachmentDto>();

        public override bool Equals(object? obj)
        {
            // SequenceEqual compares files pairwise in order with CalloffAttachmentDto.Equals, so
            // the same files in a different order make two contributions unequal.
            if (obj is not CalloffFileContributionDto other)
                return false;
            
            return Created == other.Created &&
                AuthorEmail == other.AuthorEmail &&
                AuthorName == other.AuthorName &&
                Notes == other.Notes &&
                Type == other.Type &&
                Files.SequenceEqual(other.Files); 
        }

        /// <summary>
        /// File hashes are folded with XOR, which ignores order, so equal file sequences always
        /// give equal hashes. For example, file hashes 5 and 3 fold to 6 in either order.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(
                Created,
                AuthorEmail,
                AuthorName,
                Notes,
                Type,
                Files.Aggregate(0, (hash, file) => hash ^ file.GetHashCode())
            );
        }
    }
    public class CompetenceTypeDto
    {
        public Guid? Id { get; set; }
        public string? Competence { get; set; }
        public override int GetHashCode()
        {
            // A null Id hashes to 0. Equals requires equal Ids, so equal competences always hash
            // alike.
            return Id?.GetHashCode() ?? 0;
        }

        public override bool Equals(object? obj)
        {
            var other = obj as CompetenceTypeDto;
            return other is not null &&
                Id == other.Id &&
                Competence == other.Competence;
        }
    }

    public class ConsultantRequirementDto
    {
        public Guid? Id { get; set; }  //Can be Null when the row is just created
        public virtual CompetenceTypeDto? Competence { get; set; }
        public virtual RoleTypeDto? Role { get; set; }
        public string? Text { get; set; }
        public int? Experience { get; set; }
        public bool Mandatory { get; set; }

        /// <summary>
        /// A Guid? without a value hashes to 0, so every requirement with a null Id shares one
        /// hash. Equals still tells them apart by their other fields.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override bool Equals(object? obj)
        {
            var other = obj as ConsultantRequirementDto;
            // The static Equals treats two null Competence or Role values as equal. Otherwise it
            // calls that nested type's own Equals, which compares Id and text.
            return other is not null &&
                Id == other.Id &&
                Equals(Competence, other.Competence) &&
                Equals(Role, other.Role) &&
                Text == other.Text &&
                Experience == other.Experience &&
                Mandatory == other.Mandatory;
        }
    }

    public class RoleTypeDto
    {
        public Guid Id { get; set; }
        public string? Role { get; set; }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override bool Equals(object? obj)
        {
            var other = obj as RoleTypeDto;
            return other is not null &&
                Id == other.Id &&
                Role == other.Role;
        }
    }
}
