/*
 * Reads values from decoded JSON tables and falls back when a key is absent or holds another type.
 * The Hashtable indexer gives null for a missing key, so a miss gives the default instead of
 * throwing.
 */
using System.Collections;

namespace Evsarix
{
  /// <summary>
  /// Typed reads of decoded JSON tables, where JSON numbers are doubles.
  /// </summary>
  public static class HashtableExtensions
  {
    public static Hashtable OptTable (this Hashtable table, string key, Hashtable defaultValue)
    {
      return table [key] as Hashtable ?? defaultValue;
    }

    public static string OptString (this Hashtable table, string key, string defaultValue)
    {
      return table [key] as string ?? defaultValue;
    }

    public static int? OptInt (this Hashtable table, string key)
    {
      // JSON numbers decode as double and are truncated by the cast, so 2.9 becomes 2; a value
      // stored as an int rather than a double gives null.
      return table [key] is double ? (int?)(double)table [key] : null;
    }

    public static bool? OptBool (this Hashtable table, string key)
    {
      return table [key] as bool?;
    }
  }
}
