namespace Domain.Entities;

/// <summary>
/// A stored file of a contribution; Id is also kept on the blob.
/// </summary>
public class Attachment
{
    public Guid Id { get; set; }
    public Guid ContributionId { get; set; }
    public DateTime Created { get; set; }
    public string ETag { get; set; } = "";
    public string? FileName { get; set; }
    public short Type { get; set; }
    public bool Selected { get; set; }
}
