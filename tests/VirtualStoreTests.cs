/*
 * Checks the virtual store path: the demo's buttons and direct VirtualStore calls go through the
 * stub bridge, which refuses payment unless Paid is set. Also checks the helper that turns native
 * messages into packages, products and exceptions.
 */
using System;
using com.unity3d.player;
using Evsarix;
using Evsarix.VirtualStore;
using evsarix.unity.androidbridge.virtualstore;
using Xunit;

public class VirtualStoreTests
{
  [Fact]
  public void PurchaseOfAKnownPackageIsRefusedUnpaid ()
  {
    // Billing is unpaid, so the stub's PaymentNotAllow type must come out as
    // VirtualStoreIapPaymentNotAllowedException with the stub's message.
    string log = Player.Shared.Press ("Purchase 100points");
    Assert.Contains ("[OnProductPurchaseFail] [ProductPackage: Quantity=500, PackageId=package1", log);
    Assert.Contains ("VirtualStoreIapPaymentNotAllowedException: billing is not paid", log);
  }

  [Fact]
  public void PurchaseOfAnUnknownPackageIsRefused ()
  {
    // No package matches nope, so the failure carries a null package and the log shows nothing
    // before the exception type.
    Assert.Contains ("[OnProductPurchaseFail]  Evsarix.VirtualStore.VirtualStoreIapPackageIdNotAvailableException", Player.Shared.Run (() => VirtualStore.Purchase ("nope")));
  }

  [Fact]
  public void OnlyATestCanPayAndRestoreThenListsWhatWasBought ()
  {
    // Before any paid purchase, the restored list is empty.
    Assert.Contains ("[OnProductRestoreComplete] </color>", Player.Shared.Press ("Restore"));
    VirtualStoreBridge.Paid = true;
    try {
      string log = Player.Shared.Press ("Query Package and Purchase", "Restore");
      Assert.Contains ("[OnProductPurchaseComplete] [ProductPackage: Quantity=100, PackageId=100points", log);
      Assert.Contains ("[OnProductRestoreComplete] [ProductPackage: Quantity=100, PackageId=100points", log);
    } finally {
      // Paid is static, so finally clears it even when an assert fails, and other tests keep
      // seeing unpaid refusals.
      VirtualStoreBridge.Paid = false;
    }
  }

  [Fact]
  public void QueryPackageAndPurchaseBuysTheFirstPackageByItsObjectId ()
  {
    string log = Player.Shared.Press ("Query Package and Purchase");
    // The button buys by object id, which the stub logs. Unpaid, the purchase fails, but the log
    // still shows the package.
    Assert.Contains ("purchase package-100points", log);
    Assert.Contains ("[OnProductPurchaseFail] [ProductPackage: Quantity=100, PackageId=100points", log);
  }

  [Fact]
  public void QueriesAnswerTheCatalogEntriesAskedFor ()
  {
    string log = Player.Shared.Press ("Query ProductPackages", "Query Products");
    Assert.Contains ("<color=yellow>[ProductPackage: Quantity=100, PackageId=100points, Name=100 points, Description=100 coins, IsPromotion=False, Image=, Cargo=, Product=[Product: Image=, Id=coins", log);
    Assert.Contains ("<color=yellow>[Product: Image=, Id=coins, Name=Coins, Description=Coins to spend in the game, Cargo=, ProductType=Consumable]", log);
    // An empty id list makes the stub answer with the whole catalog, here two packages.
    Assert.Equal (2, VirtualStore.QueryProductPackages ().Count);
  }

  [Fact]
  public void ProductMessageReachesTheCallbackWithItsProductAndAttachment ()
  {
    string log = Player.Shared.Run (() => UnityPlayer.UnitySendMessage ("Evsarix", "OnCallbackMessage", "{\"method\":\"onProductMessageReceive\",\"params\":{\"productMessage\":{\"objectId\":\"m1\",\"source\":\"server\",\"quantity\":3,\"product\":{\"id\":\"coins\",\"productType\":\"Consumable\"},\"attachment\":{\"url\":\"http://localhost/gift.png\",\"fileName\":\"gift.png\"}}}}"));
    Assert.Contains ("[OnProductMessageReceive] objectId=m1, source=server, quantity=3, product=[Product: Image=, Id=coins", log);
    // The attachment is logged as its file name followed by its url.
    Assert.Contains ("attachment=gift.png http://localhost/gift.png", log);
  }

  [Fact]
  public void HelperMapsEachNativeExceptionType ()
  {
    // Each native type string is matched as written, and several differ from the managed type
    // name. Any other string falls back to the base VirtualStoreException.
    var cases = new (string, Type)[] {
      ("EvsarixVirtualStoreIapAppStoreSKUNotAvailableException", typeof (VirtualStoreIapAppStoreSkuNotAvailableException)),
      ("VirtualStoreIapBadReceiptException", typeof (VirtualStoreIapBadReceiptException)),
      ("VirtualStoreIapPackageIdNotAvailableException", typeof (VirtualStoreIapPackageIdNotAvailableException)),
      ("VirtualStoreIapPaymentNotAllowException", typeof (VirtualStoreIapPaymentNotAllowedException)),
      ("VirtualStoreIapRestoreException", typeof (VirtualStoreIapRestoreException)),
      ("VirtualStoreProductNotFoundException", typeof (VirtualStoreProductNotFoundException)),
      ("VirtualStoreProductPacakgeNotFoundException", typeof (VirtualStoreProductPackageNotFoundException)),
      ("SomethingElse", typeof (VirtualStoreException))
    };
    foreach (var (type, expected) in cases) {
      // A message that holds only the exception under params is enough for the helper.
      EvsarixCallbackUnityMessage message = new EvsarixCallbackUnityMessage ("{\"params\":{\"virtualStoreException\":{\"type\":\"" + type + "\",\"message\":\"m\"}}}");
      VirtualStoreException exception = VirtualStoreUnityMessageHelper.ExtractVirtualStoreException (message);
      Assert.Equal (expected, exception.GetType ());
      Assert.Equal ("m", exception.Message);
    }
  }

  [Fact]
  public void BadEntriesGiveNullWithoutThrowing ()
  {
    // A value that is not a table gives no package.
    Assert.Null (VirtualStoreUnityMessageHelper.ToProductPackage ("not a table"));
    // An unknown product type gives no product.
    Assert.Null (VirtualStoreUnityMessageHelper.ToProduct (MiniJSON.jsonDecode ("{\"id\":\"coins\",\"productType\":\"Gems\"}")));
    ProductPackage package = VirtualStoreUnityMessageHelper.ToProductPackage (MiniJSON.jsonDecode ("{\"packageId\":\"p\",\"quantity\":2,\"product\":{\"id\":\"x\"}}"));
    Assert.Equal (2, package.Quantity);
    // A bad nested product leaves the package built, with a null Product.
    Assert.Null (package.Product);
  }
}
