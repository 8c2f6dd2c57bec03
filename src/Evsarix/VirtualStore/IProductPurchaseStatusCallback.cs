/*
 * Declares five callbacks: three end a purchase and two end a restore. Failures carry a
 * VirtualStoreException, whose subclasses tell the kind of failure apart.
 */
using System.Collections;

namespace Evsarix.VirtualStore
{
  /// <summary>
  /// Gets the outcome of VirtualStore.Purchase and VirtualStore.Restore.
  /// </summary>
  public interface IProductPurchaseStatusCallback : IEvsarixCallback
  {
    void OnProductPurchaseComplete (ProductPackage productPackage);

    void OnProductPurchaseFail (ProductPackage productPackage, VirtualStoreException exception);

    void OnProductPurchaseCancel (ProductPackage productPackage);

    /// <summary>
    /// An untyped ArrayList; MyCallback prints its elements through their ToString.
    /// </summary>
    void OnProductRestoreComplete (ArrayList productPackages);

    void OnProductRestoreFail (VirtualStoreException exception);
  }
}
