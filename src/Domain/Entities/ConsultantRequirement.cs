/*
 * One requirement of a calloff; only RoleId and CompetenceId are saved, because the navigation
 * objects are cleared first.
 */
namespace Domain.Entities;

public class ConsultantRequirement
{
    public Guid Id { get; set; }
    public Guid? CalloffId { get; set; }
    public Guid? CompetenceId { get; set; }
    public virtual CompetenceType? Competence { get; set; }
    public Guid? RoleId { get; set; }
    public virtual RoleType? Role { get; set; }
    public string? Text { get; set; }
    public int? Experience { get; set; }
    public bool Mandatory { get; set; }
}
