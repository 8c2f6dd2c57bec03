/*
 * A Unity test screen that drives each feature area of the Evsarix SDK from buttons and shows the
 * results in an on-screen log. Start sets up banner and takeover defaults and creates the callback
 * and API handler objects. OnGUI then rebuilds two panes on every GUI event: button rows in the
 * left two-thirds, and the accumulated log text on the right. The class, the callback and
 * MyApiHandler all write to that log through the two-argument print, which appends colour-tagged
 * lines and scrolls to the bottom.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using UnityEngine;

using Evsarix;
using Evsarix.Takeover;
using Evsarix.BannerAd;
using Evsarix.VirtualStore;
using Evsarix.Facebook;
using Evsarix.AppState;
using Evsarix.AppEvent;

/// <summary>
/// Implements MyCallback.IColorizedOutput so that the callback and API handler created in Start can
/// append lines to this screen's log through print.
/// </summary>
public class EvsarixUnityDemo : MonoBehaviour, MyCallback.IColorizedOutput
{
	/// <summary>
	/// Minimum height in pixels given to every button, so that labels split with \n still fit on
	/// two lines.
	/// </summary>
	private const int buttonHeight = 40;
	
	/// <summary>
	/// Created in Start, not at declaration, and handed this instance as their output. The OnGUI
	/// buttons register them with the SDK and read or set state on callback.
	/// </summary>
	private MyCallback callback;
	private MyApiHandler apiHandler;
	
	/// <summary>
	/// Left null until the matching property is first read inside OnGUI, because the styles are
	/// copied from GUI.skin, which Unity only serves during GUI calls.
	/// </summary>
	private GUIStyle boxStyle;
	private GUIStyle horizontalScrollbarStyle;
	private GUIStyle verticalScrollbarStyle;
	/// <summary>
	/// Immediate-mode GUI keeps no state between passes, so both scroll offsets are stored here and
	/// fed back into BeginScrollView each time.
	/// </summary>
	private Vector2 buttonAreaScrollPosition = Vector2.zero;
	private Vector2 textAreaScrollPosition = Vector2.zero;
	
	/// <summary>
	/// These three strings back the AppState text fields, so whatever the user types persists
	/// across GUI passes and is what the AppState buttons send.
	/// </summary>
	string owner = "owner";
	string name = "name";
	string value = "value";
	/// <summary>
	/// The log shown in the right pane. It only grows: each print call adds one colour-tagged line,
	/// and nothing ever trims it.
	/// </summary>
	string text = "Callback Debug Information\n";

	/// <summary>
	/// Sets up the takeover and banner defaults before any button can be pressed. The second banner
	/// is registered under the zone name "adZone", the same string the AppEvent "adZone" button
	/// reports.
	/// </summary>
	private void Start()
	{
		Takeovers.ShowBuiltinUI = true;
		BannerAds.SetDefaultBannerAd(BannerPosition.BOTTOM_CENTER,
		                             BannerSize.Size320x50,
		                             true);
		BannerAds.RegisterBannerAd("adZone",
		                           BannerPosition.TOP_CENTER,
		                           BannerSize.Size320x50,
		                           true);
		// Both objects receive this instance, so SDK callbacks and API responses end up in the log
		// pane rather than only in the console.
		callback = new MyCallback(this);
		apiHandler = new MyApiHandler(this);
	}

	/// <summary>
	/// Unity calls OnGUI several times per frame, for layout and for input events. Button returns
	/// true only on the click event, so each action runs once per click. Every Begin call must stay
	/// paired with its End call, or the layout breaks.
	/// </summary>
	private void OnGUI()
	{
		GUILayout.BeginHorizontal();
		
		// The division happens first and is integer division, so the result is truncated before
		// the multiply: a 1000-pixel screen gives 333*2 = 666 pixels.
		buttonAreaScrollPosition = GUILayout.BeginScrollView(
			buttonAreaScrollPosition,
			HorizontalScrollbarStyle,
			VerticalScrollbarStyle,
			GUILayout.Width(Screen.width/3*2),
			GUILayout.Height(Screen.height));
		GUILayout.BeginVertical();
		
		GUILayout.Space(20);
		
		GUILayout.Label("Evsarix Core");
		
		GUILayout.BeginHorizontal();
		
		GUILayout.Space(20);
		if (GUILayout.Button("Add \nCallback", GUILayout.MinHeight(buttonHeight))) 
		{
			// Until this button is pressed, SDK events do not reach callback, so nothing from them
			// appears in the log.
			Evsarix.Evsarix.AddCallback(callback);
		}
		
		GUILayout.Space(20);		
		if (GUILayout.Button("Get \nDeviceId", GUILayout.MinHeight(buttonHeight))) 
		{
			print("DeviceId = "+Evsarix.Evsarix.Instance.GetDeviceId(), "yellow");
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Get \nCargo", GUILayout.MinHeight(buttonHeight)))
		{
			// The cargo object is serialized with MiniJSON so it can be printed as a single
			// string.
			print("Cargo = "+MiniJSON.jsonEncode(Evsarix.Evsarix.Instance.GetCargo()), "yellow");
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("IsReady?", GUILayout.MinHeight(buttonHeight)))
		{
			print("IsReady = "+Evsarix.Evsarix.Instance.IsReady, "yellow");
		}
		
		GUILayout.EndHorizontal();
		GUILayout.Space(10);
		
		GUILayout.BeginHorizontal();
		
		GUILayout.Space(20);
		if (GUILayout.Button("Register\nApiHandler", GUILayout.MinHeight(buttonHeight)))
		{
			// The handler's GetApiMethod returns "myApi", the same name the Execute Api button
			// next to it passes to ExecuteApi.
			Evsarix.Evsarix.RegisterApiHandler(apiHandler);
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Execute Api", GUILayout.MinHeight(buttonHeight)))
		{
			Hashtable hashtable = new Hashtable();
			hashtable.Add("someId", "123456");
			Evsarix.Evsarix.ExecuteApi("myApi", hashtable);
		}
		
		GUILayout.EndHorizontal();
		
		GUILayout.Space(20);
		GUILayout.Label("VirtualStore");
		
		GUILayout.BeginHorizontal();
		
		GUILayout.Space(20);
		if (GUILayout.Button("Purchase 100points", GUILayout.MinHeight(buttonHeight)))
		{
			VirtualStore.Purchase("package1");
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Restore", GUILayout.MinHeight(buttonHeight)))
		{
			VirtualStore.Restore();
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Query \nProductPackages", GUILayout.MinHeight(buttonHeight)))
		{
			// Looks up the package with id "100points" and prints each returned item on its own
			// log line using ToString.
			ArrayList resultProductPackages = VirtualStore.QueryProductPackages(new string[]{"100points"});
			Debug.Log("Query ProductPackages results:");
			foreach(object obj in resultProductPackages)
			{
				print(obj.ToString(), "yellow");
			}
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Query \nProducts", GUILayout.MinHeight(buttonHeight)))
		{
			ArrayList resultProducts = VirtualStore.QueryProducts(new string[]{"coins"});
			Debug.Log("Query ProductPackages results:");
			foreach(object obj in resultProducts)
			{
				print(obj.ToString(), "yellow");
			}
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Query Package \nand Purchase", GUILayout.MinHeight(buttonHeight)))
		{
			// Passes an empty id array and buys the first package returned. The Count check keeps
			// an empty result from reaching the index.
			ArrayList resultProductPackages = VirtualStore.QueryProductPackages(new string[]{});
			if (resultProductPackages.Count>0) 
			{
				ProductPackage productPackage = resultProductPackages[0] as ProductPackage;
				VirtualStore.Purchase(productPackage);
			}
		}
		GUILayout.EndHorizontal();
		
		GUILayout.Space(20);
		GUILayout.Label("Facebook");
		
		GUILayout.BeginHorizontal();
		
		GUILayout.Space(20);
		if (GUILayout.Button("Log in", GUILayout.MinHeight (buttonHeight)))
		{
			Facebook.LoginForRead();
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Log out", GUILayout.MinHeight(buttonHeight)))
		{
			Facebook.Logout();
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Show \nDialog", GUILayout.MinHeight(buttonHeight)))
		{
			Facebook.ShowDialog("feed",
			                    new Hashtable(),
			                    new Hashtable());
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Execute \nApi", GUILayout.MinHeight(buttonHeight)))
		{
			// The FQL query selects one friend of the current user, which keeps the response small
			// enough to read in the log.
			string fql = "SELECT uid, name, pic_square FROM user WHERE uid IN "+
							"(SELECT uid2 FROM friend WHERE uid1 = me() LIMIT 1)";
			Hashtable parameters = new Hashtable();
			parameters.Add("q", fql);
			ArrayList permissions = new ArrayList(new string[]{"publish_actions"});
			Facebook.ExecuteApi("/fql",
			                    parameters,
			                    permissions,
			                    HttpMethod.GET);
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Snapshot and\nUpload Photo", GUILayout.MinHeight(buttonHeight)))
		{
			// The path assumes CaptureScreenshot resolves a bare file name against
			// persistentDataPath, as it does on mobile players. Unity writes the file at the end
			// of the frame, so the previous capture is deleted and the upload waits for the new one.
			string path = Application.persistentDataPath+"/Screenshot.png";
			// File.Delete does not throw when the file is absent. Deleting first means File.Exists
			// in the coroutine only becomes true once the new capture has been written.
			File.Delete(path);
			Application.CaptureScreenshot("Screenshot.png");
			Hashtable parameters = new Hashtable();
			
			parameters.Add("message", "Evsarix Demo Upload Photo Message");
			// The upload cannot run here because the capture is not on disk yet. The coroutine
			// waits for it on later frames.
			StartCoroutine(UploadPhotoWhenWritten(path, parameters));
		}
		
		GUILayout.EndHorizontal();
		
		GUILayout.Space(20);
		
		GUILayout.Label("AppEvent");
		
		GUILayout.BeginHorizontal();
		
		GUILayout.Space(20);
		if (GUILayout.Button("featured", GUILayout.MinHeight (buttonHeight)))
		{
			AppEvents.report("featured");
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("offers", GUILayout.MinHeight(buttonHeight)))
		{
			AppEvents.report("offers");
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("moreapps", GUILayout.MinHeight(buttonHeight)))
		{
			AppEvents.report("moreapps");
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("adZone", GUILayout.MinHeight(buttonHeight)))
		{
			AppEvents.report("adZone");
		}
		
		GUILayout.EndHorizontal();
		
		GUILayout.Label("AppState");
		GUILayout.Space(10);		
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("owner", GUILayout.MaxWidth(50));
		// TextField returns the edited string each pass, so assigning it back is what keeps the
		// user's typing.
		owner = GUILayout.TextField(owner);
		
		GUILayout.Space(20);		
		GUILayout.Label("name", GUILayout.MaxWidth(50));
		name = GUILayout.TextField(name);
		
		GUILayout.Space(20);		
		GUILayout.Label("value", GUILayout.MaxWidth(50));
		value = GUILayout.TextField(value);
		GUILayout.EndHorizontal();
		GUILayout.Space(10);
		  	
		GUILayout.BeginHorizontal();
		
		GUILayout.Space(20);
		if (GUILayout.Button("Get", GUILayout.MinHeight(buttonHeight)))
		{
			// Each AppState call is wrapped so that an AppStateException is printed in red.
			// Without the catch, the exception would leave OnGUI mid-layout with Begin calls still
			// open.
			try {
				print(String.Format("AppState, owner={0},name={1},value={2}",
				                    owner, name, AppState.Get(owner, name)),
				      "white");
			}
			catch (AppStateException e)
			{
				print(e.ToString(), "red");
			}
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Set", GUILayout.MinHeight(buttonHeight)))
		{
			try {
				AppState.Set(owner, name, value);
				print(String.Format("AppState, owner={0}, name={1}, value={2} set",
				                    owner, name, value),
				      "white");
			}
			catch (AppStateException e)
			{
				print(e.ToString(), "red");
			}
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("ContainsName", GUILayout.MinHeight(buttonHeight)))
		{
			try {
				bool contains = AppState.ContainsName(owner, name);
				print(String.Format("AppState, owner={0},name={1},contains={2}",
				                  	owner, name, contains),
				      "white");
			}
			catch (AppStateException e)
			{
				print(e.ToString(), "red");
			}
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("GetNames", GUILayout.MinHeight(buttonHeight)))
		{
			try {
				// Joins the names stored for owner with commas, for example "a,b", or an empty
				// string when there are none.
				print(String.Format("AppState, owner={0},names={1}", 
				                    owner, string.Join(",",AppState.GetNames(owner).ToArray())),
				      "white");
			}
			catch (AppStateException e)
			{
				print(e.ToString(), "red");
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.Space(10);
		
		GUILayout.BeginHorizontal();
		
		GUILayout.Space(20);
		if (GUILayout.Button("Resolve Conflict by Replace", GUILayout.MinHeight(buttonHeight)))
		{
			// These two buttons only set the mode stored on callback. The conflict itself is dealt
			// with inside callback.
			callback.ConflictResolution = MyCallback.AppStateConflictResolution.Replace;
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Resolve Conflict by Restore", GUILayout.MinHeight(buttonHeight)))
		{
			callback.ConflictResolution = MyCallback.AppStateConflictResolution.Restore;
		}
		
		GUILayout.EndHorizontal();
		GUILayout.Space(10);  	
		
		GUILayout.BeginHorizontal();
		
		GUILayout.Space(20);
		if (GUILayout.Button("Save", GUILayout.MinHeight(buttonHeight)))
		{
			try {
				// Save, Backup, Restore and Unset act on the owner or owner/name currently typed
				// in the text fields, not on any values cached here.
				AppState.Save(owner);
				print(String.Format("AppState, owner={0} saved",owner), "white");
			}
			catch (AppStateException e)
			{
				print(e.ToString(), "red");
			}
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Backup", GUILayout.MinHeight(buttonHeight)))
		{
			try {
				AppState.Backup(owner);
				print(String.Format("AppState, owner={0} backuped",owner), "white");
			}
			catch (AppStateException e)
			{
				print(e.ToString(), "red");
			}
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Restore", GUILayout.MinHeight(buttonHeight)))
		{
			try {
				AppState.Restore(owner);
				print(String.Format("AppState, owner={0} restored",owner), "white");
			}
			catch (AppStateException e)
			{
				print(e.ToString(), "red");
			}
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Unset", GUILayout.MinHeight (buttonHeight)))
		{
			try {
				AppState.Unset(owner, name);
				print(String.Format("AppState, owner={0},name = {1} unset",
				                    owner, name),
				      "white");
			}
			catch (AppStateException e)
			{
				print(e.ToString(), "red");
			}
		}

		GUILayout.EndHorizontal();
			
		GUILayout.Space(20);
			
		GUILayout.Label("Takeover");
		GUILayout.BeginHorizontal();
			
		GUILayout.Space(20);
		if (GUILayout.Button("Load Takeover", GUILayout.MinHeight(buttonHeight)))
		{
			Takeovers.LoadTakeover ("tapjoy", "featured", new Hashtable());
		}
			
		GUILayout.Space(20);
		if (GUILayout.Button("Should Show", GUILayout.MinHeight(buttonHeight)))
		{
			// These buttons toggle the same flag that Start sets to true.
			Takeovers.ShowBuiltinUI = true;
		}
			
		GUILayout.Space(20);
		if (GUILayout.Button("Should not Show", GUILayout.MinHeight(buttonHeight)))
		{
			Takeovers.ShowBuiltinUI = false;
		}

		GUILayout.EndHorizontal();
			
		GUILayout.Space(20);
		GUILayout.Label("BannerAd");
		GUILayout.BeginHorizontal();
			
		GUILayout.Space(20);
		if (GUILayout.Button("LoadBannerAd", GUILayout.MinHeight (buttonHeight)))
		{
			BannerAds.LoadBannerAd("tapjoy", new Hashtable());
		}
			
		GUILayout.Space(20);
		if (GUILayout.Button("Hide", GUILayout.MinHeight(buttonHeight)))
		{
			// The null check turns Hide, Show and Remove into no-ops while callback holds no
			// banner response.
			if (callback.BannerAdResponse != null)
			{
				callback.BannerAdResponse.Hide();
			}
		}

		GUILayout.Space(20);
		if (GUILayout.Button("Show", GUILayout.MinHeight (buttonHeight)))
		{
			if (callback.BannerAdResponse != null)
			{
				callback.BannerAdResponse.Show();
			}
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Remove", GUILayout.MinHeight (buttonHeight)))
		{
			if (callback.BannerAdResponse != null)
			{
				callback.BannerAdResponse.Remove();
			}
		}
		
		GUILayout.EndHorizontal();

		GUILayout.Space(20);
		GUILayout.Label("Test");
		GUILayout.BeginHorizontal();
		
		GUILayout.Space(20);
		if (GUILayout.Button("TextMessage\nCallback", GUILayout.MinHeight(buttonHeight)))
		{
			// These Test buttons call static methods on a Java test class through
			// AndroidJavaClass, so they depend on the Android bridge being present.
			AndroidJavaClass androidjavaclass = Evsarix.ReferenceManager.INSTANCE.GetAndroidJavaClass("evsarix.unity.androidbridge.Test"); 
			androidjavaclass.CallStatic("onTextMessageReceive");
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("UntypedMessage\nCallback", GUILayout.MinHeight(buttonHeight)))
		{
			AndroidJavaClass androidjavaclass = Evsarix.ReferenceManager.INSTANCE.GetAndroidJavaClass("evsarix.unity.androidbridge.Test"); 
			androidjavaclass.CallStatic("onUntypedMessageReceive");
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Crash\nCallback", GUILayout.MinHeight(buttonHeight)))
		{
			AndroidJavaClass androidjavaclass = Evsarix.ReferenceManager.INSTANCE.GetAndroidJavaClass("evsarix.unity.androidbridge.Test"); 
			androidjavaclass.CallStatic("crashCallback");
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Push Message\nCallback", GUILayout.MinHeight(buttonHeight)))
		{
			AndroidJavaClass androidjavaclass = Evsarix.ReferenceManager.INSTANCE.GetAndroidJavaClass("evsarix.unity.androidbridge.Test"); 
			androidjavaclass.CallStatic("onPushMessageReceive");
		}
		
		GUILayout.Space(20);
		if (GUILayout.Button("Api Response", GUILayout.MinHeight(buttonHeight)))
		{
			AndroidJavaClass androidjavaclass = Evsarix.ReferenceManager.INSTANCE.GetAndroidJavaClass("evsarix.unity.androidbridge.Test"); 
			androidjavaclass.CallStatic("apiResponse");
		}		

		GUILayout.EndHorizontal();  	
		  	
		GUILayout.EndVertical();
		GUILayout.EndScrollView();
		
		GUILayout.Space(20);
		
		// The log pane gets no width option, so it takes the space left over after the button pane
		// and the spacing.
		textAreaScrollPosition = GUILayout.BeginScrollView(
				textAreaScrollPosition,
				HorizontalScrollbarStyle,
				VerticalScrollbarStyle);
		GUILayout.Box(text, BoxStyle);
		GUILayout.EndScrollView();
		
		GUILayout.Space(20);
		
		GUILayout.EndHorizontal();
	}
	
	/// <summary>
	/// Checks for the file once per frame and uploads it as soon as it appears. There is no time
	/// limit, so if the capture is never written the loop keeps running until the coroutine is
	/// stopped.
	/// </summary>
	private IEnumerator UploadPhotoWhenWritten(string path, Hashtable parameters)
	{
		while (!File.Exists(path))
		{
			yield return null;
		}
		Facebook.ExecuteUploadPhotoApi(path,
		                               parameters,
		                               new Hashtable());
	}
	
	/// <summary>
	/// Built once on first read. Word wrap is off, so long log lines scroll sideways instead of
	/// wrapping.
	/// </summary>
	public GUIStyle BoxStyle
	{
		get{
			if (boxStyle == null) {
				boxStyle = new GUIStyle(GUI.skin.box);
				boxStyle.fontSize = 20;
				boxStyle.wordWrap = false;
				boxStyle.alignment = TextAnchor.UpperLeft; 
			}
			return boxStyle;
		}
	}
	
	/// <summary>
	/// The horizontal and vertical scrollbar styles each copy the skin's style once and fix its
	/// thickness at 32 pixels, which both scroll views use.
	/// </summary>
	public GUIStyle  HorizontalScrollbarStyle
	{
		get{
			if (horizontalScrollbarStyle == null) {
				horizontalScrollbarStyle = new GUIStyle(GUI.skin.horizontalScrollbar);
				horizontalScrollbarStyle.fixedHeight = 32;
			}
			return horizontalScrollbarStyle;
		}
	}
	
	public GUIStyle  VerticalScrollbarStyle
	{
		get{
			if (verticalScrollbarStyle == null) {
				verticalScrollbarStyle = new GUIStyle(GUI.skin.verticalScrollbar);
				verticalScrollbarStyle.fixedWidth = 32;
			}
			return verticalScrollbarStyle;
		}
	}
	
	/// <summary>
	/// Takes two arguments, so it overloads rather than replaces MonoBehaviour's one-argument
	/// print. For example, print("x", "red") appends "&lt;color=red&gt;x&lt;/color&gt;\n". Setting
	/// y to Infinity makes the next scroll view clamp to the bottom, so the newest line shows.
	/// </summary>
	public void print(string text, string color) 
	{
		this.text = this.text + String.Format("<color={0}>{1}</color>\n", color, text);
		textAreaScrollPosition.y = Mathf.Infinity;
	}
}

/// <summary>
/// Handles the API named "myApi" and writes its outcome to whichever IColorizedOutput it was built
/// with.
/// </summary>
public class MyApiHandler : IApiHandler {
	
	private MyCallback.IColorizedOutput output;
	
	public MyApiHandler(MyCallback.IColorizedOutput output) {
		this.output = output;
	}
	
	public string GetApiMethod() {
		// Must equal the name passed to ExecuteApi for this handler to be the one matched to that
		// call.
		return "myApi";
	}
	
	public void HandleResponse(Hashtable apiPayload) {
		// The payload is printed as JSON in green.
		output.print("[HandleResponse] apiPayload = "+MiniJSON.jsonEncode(apiPayload), "green");
	}
	
	public void HandlerFailure(Hashtable apiPayload, ArrayList exceptions) {
		// Prints only a green marker. The payload and exceptions are not included in the log.
		output.print("[HandlerFailure]", "green");
	}
}
