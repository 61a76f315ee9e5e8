/*
 * Yields a Microsoft Graph client for the given authorization token.
 */
using Microsoft.Graph;

namespace Application.Interfaces
{
    public interface IGraphServiceClientProvider
    {
        Task<GraphServiceClient> GetClientAsync(string authorizationToken);
    }
}
