/*
 * Maps a PropertyInfo to a reported name: either the C# name, or its JsonPropertyName value,
 * falling back to the C# name when the attribute is absent.
 */
using System.Reflection;
using System.Text.Json.Serialization;

namespace Application.Policies
{
    public static class PropertyNameExtractors
    {
        public static string ExtractPropertyName(PropertyInfo propertyInfo)
        {
            return propertyInfo.Name;
        }

        public static string ExtractJsonName(PropertyInfo propertyInfo)
        {
            return propertyInfo.GetCustomAttribute<JsonPropertyNameAttribute>()?.Name ?? propertyInfo.Name;
        }
    }
}
