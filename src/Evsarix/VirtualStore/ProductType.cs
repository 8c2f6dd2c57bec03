namespace Evsarix.VirtualStore
{
  /// <summary>
  /// Named as in the native messages' "productType".
  /// </summary>
  public enum ProductType
  {
    Consumable
  }
}
