/*
 * Keeps a native product's fields, set once in the constructor, together with the native object id
 * passed to BridgedObject. ToString prints every field except that id.
 */
using System;
using System.Collections;

namespace Evsarix.VirtualStore
{
  /// <summary>
  /// Read-only view of a native product.
  /// </summary>
  public class Product : BridgedObject
  {
    public Product (Uri image, string id, string name, string description, Hashtable cargo, ProductType productType, string objectId) : base (objectId)
    {
      Image = image;
      Id = id;
      Name = name;
      Description = description;
      Cargo = cargo;
      ProductType = productType;
    }

    #region Properties

    public Uri Image { get; private set; }

    public string Id { get; private set; }

    public string Name { get; private set; }

    public string Description { get; private set; }

    public Hashtable Cargo { get; private set; }

    public ProductType ProductType { get; private set; }

    #endregion Properties

    #region Public Methods

    public override string ToString ()
    {
      // Cargo is a Hashtable, so it prints as its type name rather than its contents; a null Image
      // or Cargo prints as empty text.
      return string.Format ("[Product: Image={0}, Id={1}, Name={2}, Description={3}, Cargo={4}, ProductType={5}]", Image, Id, Name, Description, Cargo, ProductType);
    }

    #endregion
  }
}
