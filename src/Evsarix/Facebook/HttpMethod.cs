namespace Evsarix.Facebook
{
  /// <summary>
  /// The HTTP method of a Graph API call.
  /// </summary>
  public enum HttpMethod
  {
    GET
  }
}
