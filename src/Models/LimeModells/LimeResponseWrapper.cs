/*
 * Wraps a JSON response, binding "_links" to Links and "_embedded" to LimeObjects<T>; either stays
 * null when absent.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Application.Models.LimeModells
{
    public class LimeResponseWrapper<T> where T : class
    {
        [JsonPropertyName("_links")]
        public Links? Links { get; set; }

        [JsonPropertyName("_embedded")]
        public LimeObjects<T>? Embedded { get; set; }
    }
}
