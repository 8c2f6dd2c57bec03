/*
 * Routes callback messages from the native store to the game's callback object by the message's
 * Method name. The callback may implement IProductPurchaseStatusCallback, IProductMessageCallback
 * or both, and each interface is tested on its own rather than as else-if. Purchase and restore
 * payloads are turned into ProductPackage and VirtualStoreException objects by
 * VirtualStoreUnityMessageHelper before the matching callback method runs. Product messages are
 * assembled inline into a ProductMessage, and method names not listed are ignored.
 */
using System.Collections;
using UnityEngine;

namespace Evsarix.VirtualStore
{
  public class VirtualStoreUnityMessageHandler : IEvsarixCallbackUnityMessageHandler
  {
    #region Public Methods

    public void HandleMessage (EvsarixCallbackUnityMessage evsarixUnityMessage, IEvsarixCallback evsarixCallback)
    {
      if (evsarixCallback is IProductPurchaseStatusCallback) {
        IProductPurchaseStatusCallback purchaseStatusCallback = evsarixCallback as IProductPurchaseStatusCallback;
        switch (evsarixUnityMessage.Method) {
        case "onProductPurchaseComplete":
          OnPurchaseComplete (evsarixUnityMessage, purchaseStatusCallback);
          break;
        case "onProductPurchaseFail":
          OnPurchaseFail (evsarixUnityMessage, purchaseStatusCallback);
          break;
        case "onProductPurchaseCancel":
          OnPurchaseCancel (evsarixUnityMessage, purchaseStatusCallback);
          break;
        case "onProductRestoreComplete":
          OnProductRestoreComplete (evsarixUnityMessage, purchaseStatusCallback);
          break;
        case "onProductRestoreFail":
          OnProductRestoreFail (evsarixUnityMessage, purchaseStatusCallback);
          break;
        }
      }
      if (evsarixCallback is IProductMessageCallback) {
        IProductMessageCallback productMessageCallback = evsarixCallback as IProductMessageCallback;
        switch (evsarixUnityMessage.Method) {
        case "onProductMessageReceive":
          // Nothing in this case is wrapped in try/catch, so any exception while reading the
          // productMessage table propagates out of HandleMessage.
          Hashtable productMessageTable = evsarixUnityMessage.Params.OptTable ("productMessage", null);
          string objectId = productMessageTable.OptString ("objectId", null);
          // The decoded number is unboxed as double first and then truncated to int, e.g. 3.0
          // becomes 3. Unboxing a boxed double straight to int throws InvalidCastException, and a
          // missing quantity key gives null, whose unboxing throws as well.
          int quantity = (int)(double)productMessageTable ["quantity"];
          string source = productMessageTable.OptString ("source", null);
          Hashtable cargo = productMessageTable.OptTable ("cargo", null);
          Hashtable attachment = productMessageTable.OptTable ("attachment", null);
          // ToProduct returns null when the product cannot be converted, so the message may carry
          // a null product.
          Product product = VirtualStoreUnityMessageHelper.ToProduct (productMessageTable ["product"]);
          // The attachment's own cargo table is kept apart from the message-level cargo read
          // above.
          Attachment attachmentObj = new Attachment (attachment.OptString ("url", null), attachment.OptString ("checksum", null), attachment.OptString ("fileName", null), attachment.OptTable ("cargo", null));
          ProductMessage productMsg = new ProductMessage (objectId, source, cargo, attachmentObj, product, quantity);
          productMessageCallback.OnProductMessageReceive (productMsg);
          break;
        }
      }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Each private handler pulls what its callback needs from Params. Complete, fail and cancel
    /// use the single productPackage, restore success uses the productPackages list, and both
    /// failure kinds use virtualStoreException.
    /// </summary>
    private void OnPurchaseComplete (EvsarixCallbackUnityMessage evsarixUnityMessage, IProductPurchaseStatusCallback productPurchaseStatusCallback)
    {
      productPurchaseStatusCallback.OnProductPurchaseComplete (VirtualStoreUnityMessageHelper.ExtractProductPackage (evsarixUnityMessage));
    }

    private void OnPurchaseFail (EvsarixCallbackUnityMessage evsarixUnityMessage, IProductPurchaseStatusCallback productPurchaseStatusCallback)
    {
      // A failed purchase reports both the package and the mapped exception, so both keys are read
      // from the same message.
      productPurchaseStatusCallback.OnProductPurchaseFail (VirtualStoreUnityMessageHelper.ExtractProductPackage (evsarixUnityMessage), VirtualStoreUnityMessageHelper.ExtractVirtualStoreException (evsarixUnityMessage));
    }

    private void OnPurchaseCancel (EvsarixCallbackUnityMessage evsarixUnityMessage, IProductPurchaseStatusCallback productPurchaseStatusCallback)
    {
      productPurchaseStatusCallback.OnProductPurchaseCancel (VirtualStoreUnityMessageHelper.ExtractProductPackage (evsarixUnityMessage));
    }

    private void OnProductRestoreComplete (EvsarixCallbackUnityMessage evsarixUnityMessage, IProductPurchaseStatusCallback productPurchaseStatusCallback)
    {
      // Packages that fail conversion reach the callback as null entries in this list.
      productPurchaseStatusCallback.OnProductRestoreComplete (VirtualStoreUnityMessageHelper.ExtractProductPackages (evsarixUnityMessage));
    }

    private void OnProductRestoreFail (EvsarixCallbackUnityMessage evsarixUnityMessage, IProductPurchaseStatusCallback productPurchaseStatusCallback)
    {
      productPurchaseStatusCallback.OnProductRestoreFail (VirtualStoreUnityMessageHelper.ExtractVirtualStoreException (evsarixUnityMessage));
    }

    #endregion
  }
}
