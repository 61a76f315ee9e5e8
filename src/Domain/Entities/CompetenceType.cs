/*
 * A named competence that consultant requirements link to by Id.
 */
namespace Domain.Entities;

public class CompetenceType
{
    public Guid Id { get; set; }
    public string? Competence { get; set; }
}
