/*
 * Shared numeric constants; MegaByte is 1024 × 1024, which is 1048576 bytes.
 */
namespace Application.Constants;

public class ApiGlobals
{
    public const int MegaByte = 1048576;
}
