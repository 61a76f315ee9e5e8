namespace Domain.Entities;

/// <summary>
/// One author's set of files of one type on a calloff.
/// </summary>
public class CalloffFileContribution
{
    public Guid Id { get; set; }
    public Guid CalloffId { get; set; }
    public DateTime Created { get; set; }
    public string AuthorEmail { get; set; } = "";
    public string AuthorName { get; set; } = "";
    public string? Notes { get; set; }
    public short Type { get; set; }
    public List<Attachment> Files { get; set; } = new();
}
