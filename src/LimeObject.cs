/*
 * JSON envelope shapes for a paged list: a list of items read from the "limeobjects" property,
 * plus next and self links.
 */
using System.Text.Json.Serialization;

public class LimeObjects<T> where T : class
{
    [JsonPropertyName("limeobjects")]
    public List<T> Limeobjects { get; set; }
}

public class Links
{
    [JsonPropertyName("next")]
    public Link Next { get; set; }

    [JsonPropertyName("self")]
    public Link Self { get; set; }

    public class Link
    {
        public string Href { get; set; }
    }
}
