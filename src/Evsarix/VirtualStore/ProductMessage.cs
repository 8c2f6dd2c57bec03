using System.Collections;

namespace Evsarix.VirtualStore
{
  /// <summary>
  /// A message about a product that the native side received, with its attachment.
  /// </summary>
  public class ProductMessage : BridgedObject
  {
    public ProductMessage (string objectId, string source, Hashtable cargo, Attachment attachment, Product product, int quantity) : base (objectId)
    {
      Source = source;
      Cargo = cargo;
      Attachment = attachment;
      Product = product;
      Quantity = quantity;
    }

    #region Properties

    public string Source { get; private set; }

    public Hashtable Cargo { get; private set; }

    public Attachment Attachment { get; private set; }

    public Product Product { get; private set; }

    public int Quantity { get; private set; }

    #endregion Properties
  }
}
