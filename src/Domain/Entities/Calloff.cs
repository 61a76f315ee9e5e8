/*
 * The stored call-off, holding its CRM company and agreement ids, its schedule, price and text
 * fields, and its file contributions and consultant requirements as children. CallOffRepository
 * reads and replaces these children as a whole.
 */
namespace Domain.Entities;

public class Calloff
{
    public Guid Id { get; set; }
    public DateTime Created { get; set; }
    public int LimeCompanyId { get; set; }
    public string? LimeCompanyName { get; set; }
    public int LimeAgreementId { get; set; }
    public string? Reference { get; set; }
    /// <summary>
    /// Kept as a number; the status filter casts CalloffStatus values to short before comparing
    /// with it.
    /// </summary>
    public short Status { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public string? Location { get; set; }
    public short? WorkType { get; set; }
    public decimal? MaxPrice { get; set; }
    public string? Notes { get; set; }
    public string? Penalty { get; set; }
    public string? Restrictions { get; set; }
    public string? LinkToCallOff { get; set; }
    public bool SingleCvSubmit { get; set; }
    public DateTime? Deadline { get; set; }
    public int? OccupancyRate { get; set; }
    public int? NumberOfConsultants { get; set; }
    public List<CalloffFileContribution> FileContributions { get; set; } = new();
    public List<ConsultantRequirement> ConsultantRequirements { get; set; } = new();
}
