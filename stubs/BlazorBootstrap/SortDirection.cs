// Stand-in for the enum of the Blazor.Bootstrap package, which is not served here; nothing else of
// that package is used.
namespace BlazorBootstrap;

public enum SortDirection
{
    None,
    Ascending,
    Descending
}
