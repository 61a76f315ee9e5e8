/*
 * Holds one route prefix string per API area. Changing a value changes every route built from it,
 * so clients calling those URLs must change with it.
 */
namespace Application.Constants
{
    public class ApiRoutes
    {
        public const string ContentLanguage = "contentlanguage";
        public const string CallOff = "callOff";
        public const string Company = "company";
        public const string Storage = "storage";
        public const string ConsultantRequirement = "consultantReq";
        public const string Agreement = "agreement";
        public const string Search = "search";
        public const string RoleType = "roletype";
        public const string CompetenceType = "compentencetype";
    }
}
