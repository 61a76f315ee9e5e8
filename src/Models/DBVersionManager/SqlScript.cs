/*
 * Holds a SQL script's path and contents, with Name cut to the text after its first dot, so
 * "001.init.sql" becomes "init.sql".
 */
namespace Application.Models.DBVersionManager
{
    public class SqlScript
    {
        public string Name { get; private set; }
        public string Path { get; set; }
        public string Contents { get; set; }

        public SqlScript(string path, string name)
        {
            Path = path ?? throw new ArgumentNullException("path");
            Name = name.Substring(name.IndexOf(".") + 1) ?? throw new ArgumentNullException("name");
        }
    }
}
