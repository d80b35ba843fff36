using System.Text.Json;

public static class JsonHelper
{
    /// <summary>
    /// The JSON indented for reading; text that is no JSON comes back as it is.
    /// </summary>
    public static string FormatJson(string json)
    {
        try
        {
            using (var doc = JsonDocument.Parse(json))
            {
                return JsonSerializer.Serialize(doc.RootElement, new JsonSerializerOptions { WriteIndented = true });
            }
        }
        catch (JsonException)
        {
            return json;
        }
    }
}
