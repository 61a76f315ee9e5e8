/*
 * Role name constants; All lists the three single roles comma-separated, so it must be kept in
 * step with them.
 */
namespace Application.Constants;

public class ApiRoles
{
    public const string All = "UnitManager,BidManager,SuperAdmin";
    public const string SuperAdmin = "SuperAdmin";
    public const string BidManager = "BidManager";
    public const string UnitManager = "UnitManager";
}
