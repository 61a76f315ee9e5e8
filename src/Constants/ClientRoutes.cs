/*
 * Client-side route names. GetRoutes returns all five, and a new constant is left out of it unless
 * it is added there too.
 */
namespace Application.Constants
{
   public class ClientRoutes
   {
      public const string Home = "";
      public const string User = "user";

      public const string CreateCalloff = "create-calloff";
      public const string Calloff = "calloff";
      public const string EditCalloff = "edit-calloff";

      public static IEnumerable<string> GetRoutes()
      {
         return [Home, User, Calloff, CreateCalloff, EditCalloff];
      }
   }
}
