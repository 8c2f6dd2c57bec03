namespace Evsarix
{
  /// <summary>
  /// An object that the native side holds, known here by its id.
  /// </summary>
  public class BridgedObject
  {
    public BridgedObject (string objectId)
    {
      ObjectId = objectId;
    }

    public string ObjectId { get; private set; }
  }
}
