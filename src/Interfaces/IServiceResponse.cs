/*
 * Pairs an HTTP status code with a value that may be null.
 */
using System.Net;
using Domain.Entities.Shared;

namespace Application.Interfaces;

public interface IServiceResponse<DTO>
{
    public HttpStatusCode StatusCode { get; }
    public DTO? Value { get; }
}
