/*
 * Defines a base exception for store failures and seven subclasses that add nothing but their
 * type. A receiver such as OnProductPurchaseFail can tell the failures apart with type checks and
 * still treat them all as VirtualStoreException. Each constructor only passes its message to
 * Exception.
 */
using System;

namespace Evsarix.VirtualStore
{
  /// <summary>
  /// Why a purchase or restore failed; the subclasses name the native exception types.
  /// </summary>
  public class VirtualStoreException : Exception
  {
    /// <summary>
    /// Only the message is kept, with no inner exception or code, so the failure detail available
    /// on this side is this text plus the exception's type.
    /// </summary>
    public VirtualStoreException (string message) : base (message)
    {
    }
  }

  public class VirtualStoreIapAppStoreSkuNotAvailableException : VirtualStoreException
  {
    public VirtualStoreIapAppStoreSkuNotAvailableException (string message) : base (message)
    {
    }
  }

  public class VirtualStoreIapBadReceiptException : VirtualStoreException
  {
    public VirtualStoreIapBadReceiptException (string message) : base (message)
    {
    }
  }

  public class VirtualStoreIapPackageIdNotAvailableException : VirtualStoreException
  {
    public VirtualStoreIapPackageIdNotAvailableException (string message) : base (message)
    {
    }
  }

  public class VirtualStoreIapPaymentNotAllowedException : VirtualStoreException
  {
    public VirtualStoreIapPaymentNotAllowedException (string message) : base (message)
    {
    }
  }

  public class VirtualStoreIapRestoreException : VirtualStoreException
  {
    public VirtualStoreIapRestoreException (string message) : base (message)
    {
    }
  }

  public class VirtualStoreProductNotFoundException : VirtualStoreException
  {
    public VirtualStoreProductNotFoundException (string message) : base (message)
    {
    }
  }

  public class VirtualStoreProductPackageNotFoundException : VirtualStoreException
  {
    public VirtualStoreProductPackageNotFoundException (string message) : base (message)
    {
    }
  }
}
