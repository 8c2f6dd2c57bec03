/*
 * Implements the SDK callback interfaces for a demo and reports each event through an
 * IColorizedOutput, in red for the two failure callbacks and in green for the rest. Two events do
 * more than print: OnBannerAdLoad stores the banner in BannerAdResponse, and OnAppStateConflict
 * answers the conflict at once according to ConflictResolution. An instance gets events only after
 * it has been passed to Evsarix.AddCallback.
 */
using System;
using System.Collections;

using Evsarix;
using Evsarix.AppState;
using Evsarix.BannerAd;
using Evsarix.VirtualStore;

/// <summary>
/// The demo's callback: logs every SDK event, keeps the last banner that loaded and answers
/// AppState conflicts with the chosen ConflictResolution.
/// </summary>
public class MyCallback : IProductPurchaseStatusCallback, IProductMessageCallback, IBannerAdCallback, IAppStateConflictCallback, IMessageCallback
{
	public interface IColorizedOutput
	{
		void print(string text, string color);
	}

	public enum AppStateConflictResolution
	{
		Replace,
		Restore
	}

	private IColorizedOutput output;

	public MyCallback(IColorizedOutput output)
	{
		this.output = output;
	}

	/// <summary>
	/// Read when a conflict arrives; until it is set, it holds Replace, the enum's first member and
	/// default value.
	/// </summary>
	public AppStateConflictResolution ConflictResolution { get; set; }

	/// <summary>
	/// Keeps only the most recent banner; a newer load overwrites it without calling Remove on the
	/// old one.
	/// </summary>
	public BannerAdResponse BannerAdResponse { get; private set; }

	public void OnProductPurchaseComplete(ProductPackage productPackage)
	{
		output.print("[OnProductPurchaseComplete] " + productPackage, "green");
	}

	public void OnProductPurchaseFail(ProductPackage productPackage, VirtualStoreException exception)
	{
		output.print("[OnProductPurchaseFail] " + productPackage + " " + exception, "red");
	}

	public void OnProductPurchaseCancel(ProductPackage productPackage)
	{
		output.print("[OnProductPurchaseCancel] " + productPackage, "green");
	}

	public void OnProductRestoreComplete(ArrayList productPackages)
	{
		// String.Join uses each element's ToString, so an empty list prints only the label.
		output.print("[OnProductRestoreComplete] " + String.Join(", ", productPackages.ToArray()), "green");
	}

	public void OnProductRestoreFail(VirtualStoreException exception)
	{
		output.print("[OnProductRestoreFail] " + exception, "red");
	}

	public void OnProductMessageReceive(ProductMessage productMessage)
	{
		// Expects an attachment: a null Attachment throws NullReferenceException when its FileName
		// is read.
		output.print(String.Format("[OnProductMessageReceive] objectId={0}, source={1}, quantity={2}, product={3}, attachment={4} {5}",
		                           productMessage.ObjectId, productMessage.Source, productMessage.Quantity, productMessage.Product,
		                           productMessage.Attachment.FileName, productMessage.Attachment.Url),
		             "green");
	}

	public void OnBannerAdLoad(BannerAdResponse bannerAdResponse)
	{
		BannerAdResponse = bannerAdResponse;
		output.print("[OnBannerAdLoad] objectId = " + bannerAdResponse.ObjectId, "green");
	}

	public void OnAppStateConflict(AppStateConflict appStateConflict)
	{
		output.print("[OnAppStateConflict] owner = " + appStateConflict.Owner + ", resolved by " + ConflictResolution, "green");
		// Since the enum has two members, every value other than Replace takes the else branch and
		// restores the backup.
		if (ConflictResolution == AppStateConflictResolution.Replace)
		{
			appStateConflict.Replace();
		}
		else
		{
			appStateConflict.Restore();
		}
	}

	public void OnTextMessageReceive(Hashtable textMessage)
	{
		// The table can be null, because MessageUnityMessageHandler passes null when the params
		// lack it; the text printed then is whatever MiniJSON encodes for null.
		output.print("[OnTextMessageReceive] " + MiniJSON.jsonEncode(textMessage), "green");
	}

	public void OnUntypedMessageReceive(Hashtable untypedMessage)
	{
		output.print("[OnUntypedMessageReceive] " + MiniJSON.jsonEncode(untypedMessage), "green");
	}

	public void OnPushMessageReceive(Hashtable pushMessage)
	{
		output.print("[OnPushMessageReceive] " + MiniJSON.jsonEncode(pushMessage), "green");
	}
}
