namespace Evsarix
{
  /// <summary>
  /// A game's callback object; it implements the callback interfaces of the events it wants.
  /// </summary>
  public interface IEvsarixCallback
  {
  }
}
