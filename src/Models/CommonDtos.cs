/*
 * Plain data carriers: a client-side paging request and its result page, forbidden-state
 * information with a list of property names, a basic person record, and a save result holding a
 * status, id and message. They contain no logic, and defaults come only from property
 * initializers.
 */
using BlazorBootstrap;
using System.Collections;

namespace Application.Models
{
    /// <summary>
    /// Client side oriented DTO, For Client side paging
    /// </summary>
    public class ClientPagingRequest
    {
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = 10;
        public string SortString { get; set; } = string.Empty;
        public SortDirection SortDirection { get; set; }
        public ClientPagingRequest() { }
    }


    public class ClientPagingResponse<T>
    {
        /// <summary>
        /// The required members force callers to set TotalCount and Data in the object initializer,
        /// and TotalCount is stored independently of Data.Count.
        /// </summary>
        public required int TotalCount { get; set; }
        public required List<T> Data { get; set; }
        public ClientPagingResponse() { }
    }


    public class ForbiddenInfoDto
    {
        public string ForbiddenState { get; set; }
        public ICollection<string> ForbiddenProperties { get; set; } = new List<string>();
        public ForbiddenInfoDto() { }
    }

    public class PersonDTO
    {
        public required int Id { get; set; }

        public required string Name { get; set; }

        public string Email { get; set; } = string.Empty;
    }

    public class SaveResultDto
    {
        public SaveStatusDto Status { get; set; }
        public string Id { get; set; } = "";
        public string Message { get; set; } = "";
    }
}
