/*
 * Converts decoded JSON from the store bridge into the store's C# objects and back. Hashtable and
 * ArrayList values from MiniJSON become ProductPackage, Product and VirtualStoreException
 * instances, with ToProduct reused by ToProductPackage for the nested product. The single-object
 * converters catch exceptions and return null, so callers get null rather than an error for a
 * malformed entry. ToJsonString and ToTable go the other way and build tables for MiniJSON to
 * encode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Evsarix.VirtualStore
{
  public class VirtualStoreUnityMessageHelper
  {
    /// <summary>
    /// Walks the productPackages array in Params, and an element that fails conversion is added as
    /// null because ToProductPackage does not throw.
    /// </summary>
    public static ArrayList ExtractProductPackages (EvsarixCallbackUnityMessage evsarixUnityMessage)
    {
      ArrayList productPackages = new ArrayList ();
      Hashtable parameters = evsarixUnityMessage.Params;
      ArrayList productPackageTableList = parameters ["productPackages"] as ArrayList;
      foreach (object productPackageTable in productPackageTableList) {
        try {
          productPackages.Add (ToProductPackage (productPackageTable));
        } catch (Exception e) {
          Debug.LogError (e);
        }
      }
      return productPackages;
    }

    public static ProductPackage ExtractProductPackage (EvsarixCallbackUnityMessage evsarixUnityMessage)
    {
      Debug.Log ("start extract");
      Hashtable parameters = evsarixUnityMessage.Params;
      object productPackageTable = parameters ["productPackage"];
      return ToProductPackage (productPackageTable);
    }

    public static VirtualStoreException ExtractVirtualStoreException (EvsarixCallbackUnityMessage evsarixUnityMessage)
    {
      Hashtable virtualStoreExceptionTable = evsarixUnityMessage.Params ["virtualStoreException"] as Hashtable;
      string type = virtualStoreExceptionTable ["type"] as string;
      string message = virtualStoreExceptionTable ["message"] as string;
      // Several types accept the name both with and without the Evsarix prefix. An unknown or
      // missing type falls to default and becomes a plain VirtualStoreException.
      switch (type) {
      case "VirtualStoreIapAppStoreSkuNotAvailableException":
      case "EvsarixVirtualStoreIapAppStoreSKUNotAvailableException":
        return new VirtualStoreIapAppStoreSkuNotAvailableException (message);

      case "VirtualStoreIapBadReceiptException":
      case "EvsarixVirtualStoreIapBadReceiptException":
        return new VirtualStoreIapBadReceiptException (message);

      case "VirtualStoreIapPackageIdNotAvailableException":
        return new VirtualStoreIapPackageIdNotAvailableException (message);

      case "VirtualStoreIapPaymentNotAllowException":
      case "EvsarixVirtualStoreIapPaymentNotAllowException":
        return new VirtualStoreIapPaymentNotAllowedException (message);

      case "VirtualStoreIapRestoreException":
      case "EvsarixVirtualStoreIapRestoreException":
        return new VirtualStoreIapRestoreException (message);

      case "VirtualStoreProductNotFoundException":
        return new VirtualStoreProductNotFoundException (message);

      case "VirtualStoreProductPacakgeNotFoundException":
        return new VirtualStoreProductPackageNotFoundException (message);

      default:
      case "VirtualStoreException":
        return new VirtualStoreException (message);
      }
    }

    /// <summary>
    /// Uses 0 and false when quantity or isPromotion are absent. An image key holding a null or
    /// malformed URI makes new Uri throw, which this catch turns into null for the whole package.
    /// </summary>
    public static ProductPackage ToProductPackage (object pp)
    {
      try {
        Hashtable productPackageTable = pp as Hashtable;
        // A nested product that fails conversion becomes null without failing the package itself.
        return new ProductPackage (productPackageTable.OptInt ("quantity").GetValueOrDefault (), productPackageTable.OptString ("packageId", null), productPackageTable.OptString ("name", null), productPackageTable.OptString ("description", null), productPackageTable.OptBool ("isPromotion").GetValueOrDefault (), productPackageTable.ContainsKey ("image") ? new Uri (productPackageTable.OptString ("image", null)) : null, productPackageTable.OptTable ("cargo", null), ToProduct (productPackageTable.OptTable ("product", null)), productPackageTable.OptString ("price", null), productPackageTable.OptString ("objectId", null));
      } catch {
        return null;
      }
    }

    /// <summary>
    /// Enum.Parse is called without ignoreCase, so productType must match a ProductType member name
    /// exactly. A mismatched or missing value throws, is logged, and makes the whole product null.
    /// </summary>
    public static Product ToProduct (object p)
    {
      try {
        Hashtable productTable = p as Hashtable;
        return new Product ( productTable.ContainsKey ("image") ? new Uri (productTable.OptString ("image", null)) : null, productTable.OptString ("id", null), productTable.OptString ("name", null), productTable.OptString ("description", null), productTable.OptTable ("cargo", null), (ProductType)Enum.Parse (typeof(ProductType), productTable.OptString ("productType", null)), productTable.OptString ("objectId", null));
      } catch (Exception e) {
        Debug.Log (e);
        return null;
      }
    }

    /// <summary>
    /// Writes the flag under promotion as 1 or 0, not under the isPromotion key that
    /// ToProductPackage reads, and leaves out price and objectId.
    /// </summary>
    public static string ToJsonString (ProductPackage productPackage)
    {
      // Image is written as OriginalString so the URI text goes out as it was given.
      Hashtable hashtable = new Hashtable () {
        { "packageId", productPackage.PackageId },
        { "product", ToTable (productPackage.Product) },
        { "quantity", productPackage.Quantity },
        { "name", productPackage.Name },
        { "description", productPackage.Description },
        { "image", productPackage.Image != null ? productPackage.Image.OriginalString : null },
        { "promotion", productPackage.IsPromotion ? 1 : 0 },
        { "cargo", productPackage.Cargo }
      };

      return MiniJSON.jsonEncode(hashtable);
    }

    /// <summary>
    /// Mirrors the keys ToProduct reads except objectId, and writes productType as the enum name,
    /// which Enum.Parse accepts back. A null product throws NullReferenceException here, and so
    /// does ToJsonString for a package with no product.
    /// </summary>
    public static Hashtable ToTable (Product product)
    {
      return new Hashtable () {
        { "id", product.Id },
        { "productType", product.ProductType.ToString () },
        { "name", product.Name },
        { "description", product.Description },
        { "image", product.Image != null ? product.Image.OriginalString : null },
        { "cargo", product.Cargo }
      };
    }
  }
}
