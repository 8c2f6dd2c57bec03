/*
 * Gives static entry points that forward purchase, restore and query requests to a Java bridge
 * class through Unity's AndroidJavaClass. Purchase and Restore return nothing, and their outcomes
 * come back as callback messages such as onProductPurchaseComplete, which
 * VirtualStoreUnityMessageHandler dispatches. The two query methods are synchronous. They encode
 * the ids as a JSON array, call the bridge, decode the returned JSON array and convert each
 * element through VirtualStoreUnityMessageHelper.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Evsarix.VirtualStore
{
  public class VirtualStore
  {
    #region Constants

    /// <summary>
    /// Fully qualified Java class name, and each method builds a new AndroidJavaClass for it on
    /// every call.
    /// </summary>
    public const string VirtualStoreBridgeClass = "evsarix.unity.androidbridge.virtualstore.VirtualStoreBridge";

    #endregion

    #region Public Methods

    public static void Purchase (string packageId)
    {
      AndroidJavaClass androidJavaClass = new AndroidJavaClass (VirtualStoreBridgeClass);
      androidJavaClass.CallStatic ("purchaseWithPackageId", packageId);
    }

    public static void Purchase (ProductPackage productPackage)
    {
      AndroidJavaClass androidJavaClass = new AndroidJavaClass (VirtualStoreBridgeClass);
      // Only the package's ObjectId crosses the bridge, so the Java side sees the package through
      // that id alone.
      androidJavaClass.CallStatic ("purchaseWithProductPackage", productPackage.ObjectId);
    }

    public static void Restore ()
    {
      AndroidJavaClass androidJavaClass = new AndroidJavaClass (VirtualStoreBridgeClass);
      androidJavaClass.CallStatic ("restore");
    }

    public static ArrayList QueryProductPackages (params string[] packageIds)
    {
      AndroidJavaClass androidJavaClass = new AndroidJavaClass (VirtualStoreBridgeClass);
      // The params array is wrapped in an ArrayList so MiniJSON encodes it as a JSON array, e.g.
      // ids "a" and "b" become ["a","b"].
      ArrayList packageIdList = new ArrayList (packageIds);
      string result = androidJavaClass.CallStatic<string> ("queryProductPackages", MiniJSON.jsonEncode (packageIdList));

      Debug.Log ("result=" + result);
      ArrayList productPackages = new ArrayList ();
      // A null result from the bridge yields an empty list.
      if (result != null) {
        ArrayList packageList = MiniJSON.jsonDecode (result) as ArrayList;
        foreach (object package in packageList) {
          try {
            // ToProductPackage catches its own exceptions and returns null, so an element that
            // fails conversion is added as a null entry rather than reaching this catch.
            productPackages.Add (VirtualStoreUnityMessageHelper.ToProductPackage (package));
          } catch (Exception e) {
            Debug.LogError (e);
          }
        }
      }
      return productPackages;
    }

    /// <summary>
    /// Follows the same flow as QueryProductPackages but uses the queryProducts bridge method and
    /// ToProduct, which also returns null for elements it cannot convert.
    /// </summary>
    public static ArrayList QueryProducts (params string[] productIds)
    {
      AndroidJavaClass androidJavaClass = new AndroidJavaClass (VirtualStoreBridgeClass);
      ArrayList productIdList = new ArrayList (productIds);
      string result = androidJavaClass.CallStatic<string> ("queryProducts", MiniJSON.jsonEncode (productIdList));

      Debug.Log ("result=" + result);
      ArrayList products = new ArrayList ();
      if (result != null) {
        ArrayList productList = MiniJSON.jsonDecode (result) as ArrayList;
        foreach (object product in productList) {
          try {
            products.Add (VirtualStoreUnityMessageHelper.ToProduct(product));
          } catch (Exception e) {
            Debug.LogError (e);
          }
        }
      }
      return products;
    }

    #endregion
  }
}
