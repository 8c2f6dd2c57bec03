// Stand-in for the native store bridge and the billing service behind it: it answers from the
// data file's catalog, and billing answers unpaid unless a test sets Paid.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace evsarix.unity.androidbridge.virtualstore
{
  public class VirtualStoreBridge
  {
    /// <summary>
    /// Only a test's own call sets this; then a purchase of a known package is paid.
    /// </summary>
    public static bool Paid;
    static readonly ArrayList bought = new ArrayList ();

    public static void purchaseWithPackageId (string packageId)
    {
      Purchase ("packageId", packageId);
    }

    public static void purchaseWithProductPackage (string objectId)
    {
      Purchase ("objectId", objectId);
    }

    public static void restore ()
    {
      EvsarixBridge.Log ("restore", bought.Count, "packages");
      EvsarixBridge.Send ("onProductRestoreComplete", new Hashtable { { "productPackages", bought } });
    }

    /// <summary>
    /// The catalog's packages whose ids are asked for, all of them for an empty list.
    /// </summary>
    public static string queryProductPackages (string packageIdsJson)
    {
      return Query ("packages", "packageId", packageIdsJson);
    }

    public static string queryProducts (string productIdsJson)
    {
      return Query ("products", "id", productIdsJson);
    }

    static IEnumerable<Hashtable> Catalog (string list)
    {
      return ((ArrayList)EvsarixBridge.Data [list]).Cast<Hashtable> ();
    }

    static string Query (string list, string key, string idsJson)
    {
      ArrayList ids = (ArrayList)MiniJSON.jsonDecode (idsJson);
      EvsarixBridge.Log ("query", list, idsJson);
      return MiniJSON.jsonEncode (Catalog (list).Where (entry => ids.Count == 0 || ids.Contains (entry [key])).ToList ());
    }

    static void Purchase (string key, string id)
    {
      Hashtable package = Catalog ("packages").FirstOrDefault (entry => Equals (entry [key], id));
      string refusal = package == null ? "VirtualStoreIapPackageIdNotAvailableException" : Paid ? null : "VirtualStoreIapPaymentNotAllowException";
      EvsarixBridge.Log ("purchase", id, refusal ?? "paid");
      if (refusal == null) {
        bought.Add (package);
        EvsarixBridge.Send ("onProductPurchaseComplete", new Hashtable { { "productPackage", package } });
        return;
      }
      Hashtable exception = new Hashtable { { "type", refusal }, { "message", package == null ? "no package " + id : "billing is not paid" } };
      EvsarixBridge.Send ("onProductPurchaseFail", new Hashtable { { "productPackage", package }, { "virtualStoreException", exception } });
    }
  }
}
