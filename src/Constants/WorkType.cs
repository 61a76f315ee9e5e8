/*
 * Work-location options with display labels. GetDescription looks up the label and falls back to
 * ToString, so a member added without a dictionary entry shows its enum name.
 */
using System.Collections.Generic;

namespace Application.Constants;

public enum WorkType {
    ONSITE,
    HYBRID,
    REMOTE
}

public static class WorkTypeExtensions
{
    private static readonly Dictionary<WorkType, string> WorkTypeDescriptions = new()
    {
        { WorkType.ONSITE, "Onsite" },
        { WorkType.HYBRID, "Hybrid" },
        { WorkType.REMOTE, "Remote" }
    };

    public static string GetDescription(this WorkType workType)
    {
        return WorkTypeDescriptions.TryGetValue(workType, out string description) ? description : workType.ToString();
    }
}
