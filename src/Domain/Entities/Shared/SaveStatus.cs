namespace Domain.Entities.Shared;

/// <summary>
/// Outcome of a write; Id names what was saved.
/// </summary>
public class SaveStatus
{
    public Status Status { get; set; }
    public string Message { get; set; } = "";
    public string Id { get; set; } = "";
}

/// <summary>
/// Success must stay 0: MappingProfile reads only 0 as success.
/// </summary>
public enum Status
{
    Success,
    Failed,
    Warning
}
