/*
 * String constants used as path segments for API actions; most are fixed words, so only the route
 * template in GetAllBy binds values from the URL.
 */
namespace Application.Constants
{
    public class ApiEndpoints
    {
        public const string Get = "Get";
        public const string List = "List";
        public const string Delete = "Delete";
        public const string Create = "Create";
        public const string Update = "Update";
        /// <summary>
        /// The only entry with placeholders, so an action using it needs parameters named contentId
        /// and languageCode for them to bind.
        /// </summary>
        public const string GetAllBy = "GetAllBy/{contentId}/{languageCode}";
        public const string GetPagedCallOff = "GetPagedCallOff";
        public const string SearchCompanies = "companies";
        public const string StoreAttachment = "store-attachment";
        public const string StoreAttachments = "store-attachments";
        public const string GetAttachment = "get-attachment";
        public const string DeleteAttachment = "delete-attachment";
        public const string GetAgreement = "agreement";
        public const string ListAgreements = "list-agreements";
    }
}
