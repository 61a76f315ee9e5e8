/*
 * Pairs an HTTP status code with a result value, both set in the constructor and read-only outside
 * the class.
 */
using System.Net;
using Application.Interfaces;

namespace Application.Services;

internal partial class ServiceResponse<DTO> : IServiceResponse<DTO>
{
    public ServiceResponse(HttpStatusCode statusCode, DTO value)
    {
        StatusCode = statusCode;
        Value = value;
    }

    public HttpStatusCode StatusCode { get; private set; }

    public DTO Value { get; private set; }
}
