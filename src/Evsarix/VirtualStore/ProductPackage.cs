/*
 * Holds one purchasable package as it arrives from the native store bridge. It carries the
 * quantity, identifiers, display text, promotion flag, image, cargo table, nested product and
 * price, and passes its object id to the base. Every value is set once in the constructor, and the
 * private setters keep instances read-only from outside.
 */
using System;
using System.Collections;

namespace Evsarix.VirtualStore
{
  public class ProductPackage : BridgedObject
  {
    public ProductPackage (int quantity, string packageId, string name, string description, bool isPromotion, Uri image, Hashtable cargo, Product product, string price, string objectId) : base (objectId)
    {
      Quantity = quantity;
      PackageId = packageId;
      Name = name;
      Description = description;
      IsPromotion = isPromotion;
      Image = image;
      Cargo = cargo;
      Product = product;
      Price = price;
    }

    #region Properties

    public int Quantity { get; private set; }

    public string PackageId { get; private set; }

    public string Name { get; private set; }

    public string Description { get; private set; }

    public bool IsPromotion { get; private set; }

    public Uri Image { get; private set; }

    public Hashtable Cargo { get; private set; }

    public Product Product { get; private set; }

    /// <summary>
    /// Price stays the text it was decoded as, and no parsing or currency handling is done on it.
    /// </summary>
    public string Price { get; private set; }

    #endregion Properties

    #region Public Methods

    /// <summary>
    /// Lists every property for logging, and Cargo, being a Hashtable, prints as its type name
    /// rather than its entries.
    /// </summary>
    public override string ToString ()
    {
      return string.Format ("[ProductPackage: Quantity={0}, PackageId={1}, Name={2}, Description={3}, IsPromotion={4}, Image={5}, Cargo={6}, Product={7}, Price={8}]", Quantity, PackageId, Name, Description, IsPromotion, Image, Cargo, Product, Price);
    }

    #endregion
  }
}
