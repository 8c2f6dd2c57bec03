// Stand-in for the MiniJSON script that Unity projects carry: jsonEncode, jsonDecode and
// Hashtable.toJson(), handing on to System.Text.Json.
using System.Collections;
using System.Linq;
using System.Text.Json;

public class MiniJSON
{
  public static string jsonEncode (object json)
  {
    return JsonSerializer.Serialize (json);
  }

  /// <summary>
  /// Gives Hashtable, ArrayList, string, double, bool or null; null for text that is not JSON.
  /// </summary>
  public static object jsonDecode (string json)
  {
    try {
      return ToObject (JsonDocument.Parse (json).RootElement);
    } catch {
      return null;
    }
  }

  static object ToObject (JsonElement element)
  {
    switch (element.ValueKind) {
    case JsonValueKind.Object:
      Hashtable table = new Hashtable ();
      foreach (JsonProperty property in element.EnumerateObject ()) {
        table [property.Name] = ToObject (property.Value);
      }
      return table;
    case JsonValueKind.Array:
      return new ArrayList (element.EnumerateArray ().Select (ToObject).ToList ());
    case JsonValueKind.String:
      return element.GetString ();
    case JsonValueKind.Number:
      return element.GetDouble ();
    case JsonValueKind.True:
    case JsonValueKind.False:
      return element.GetBoolean ();
    default:
      return null;
    }
  }
}

public static class MiniJsonExtensions
{
  public static string toJson (this Hashtable obj)
  {
    return MiniJSON.jsonEncode (obj);
  }
}
