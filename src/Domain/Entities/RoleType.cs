/*
 * A named role that consultant requirements link to by Id.
 */
namespace Domain.Entities;

public class RoleType
{
    public Guid Id { get; set; }
    public string? Role { get; set; }
}
