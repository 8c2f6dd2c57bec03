/*
 * Checks the core rows of the demo and the routing of Evsarix callbacks and API answers. Some
 * tests press buttons on the shared player, and others send native messages straight to the
 * Evsarix object. Recorder acts as both a message callback and an API handler, and it writes each
 * call it gets into Calls so that a test can compare the exact sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using com.unity3d.player;
using Evsarix;
using Evsarix.AppEvent;
using Evsarix.BannerAd;
using Evsarix.Takeover;
using Xunit;

public class CoreTests
{
  class Recorder : IMessageCallback, IApiHandler
  {
    public readonly List<string> Calls = new List<string> ();
    public string Method;

    public void OnTextMessageReceive (Hashtable textMessage) { Calls.Add ("text " + textMessage ["text"]); }
    public void OnUntypedMessageReceive (Hashtable untypedMessage) { }
    public void OnPushMessageReceive (Hashtable pushMessage) { }
    public string GetApiMethod () { return Method; }
    public void HandleResponse (Hashtable apiPayload) { Calls.Add ("response " + apiPayload ["id"]); }
    /// <summary>
    /// Records only the type of the first exception in the list.
    /// </summary>
    public void HandlerFailure (Hashtable apiPayload, ArrayList exceptions) { Calls.Add ("failure " + ((Hashtable)exceptions [0]) ["type"]); }
  }

  [Fact]
  public void CoreRowAnswersFromTheNativeSide ()
  {
    string log = Player.Shared.Press ("Get DeviceId", "Get Cargo", "IsReady?");
    Assert.Contains ("DeviceId = " + Environment.MachineName, log);
    Assert.Contains ("\"appName\":\"EvsarixUnityDemo\"", log);
    Assert.Contains ("IsReady = True", log);
  }

  [Fact]
  public void EventsReachOnlyADemoThatAddedItsCallback ()
  {
    // A player built without Add Callback logs no banner event, but the shared one, whose callback
    // was added, does.
    Assert.DoesNotContain ("[OnBannerAdLoad]", new Player ().Press ("LoadBannerAd"));
    Assert.Contains ("[OnBannerAdLoad]", Player.Shared.Press ("LoadBannerAd"));
  }

  [Fact]
  public void ExecuteApiAnswersTheRegisteredHandler ()
  {
    Assert.Contains ("[HandleResponse] apiPayload = {\"someId\":\"123456\"}", Player.Shared.Press ("Execute Api"));
  }

  [Fact]
  public void MessageReachesEachAddedCallbackOnce ()
  {
    // added is added twice but must record the text once; other is never added and must stay
    // empty.
    Recorder added = new Recorder (), other = new Recorder ();
    Evsarix.Evsarix.AddCallback (added);
    Evsarix.Evsarix.AddCallback (added);
    UnityPlayer.UnitySendMessage ("Evsarix", "OnCallbackMessage", "{\"method\":\"onTextMessageReceive\",\"params\":{\"textMessage\":{\"text\":\"hi\"}}}");
    Assert.Equal (new[] { "text hi" }, added.Calls);
    Assert.Empty (other.Calls);
  }

  [Fact]
  public void ApiAnswerGoesToTheHandlerOfItsMethod ()
  {
    Recorder mine = new Recorder { Method = "mine" }, unknown = new Recorder { Method = "unknownApi" };
    Evsarix.Evsarix.RegisterApiHandler (mine);
    Evsarix.Evsarix.RegisterApiHandler (unknown);
    // The response names mine, so only mine records it. The call to the unknown API then fails to
    // its own handler with ApiNotFoundException.
    UnityPlayer.UnitySendMessage ("Evsarix", "OnCallbackMessage", "{\"method\":\"onApiResponse\",\"params\":{\"method\":\"mine\",\"payload\":{\"id\":\"7\"}}}");
    Evsarix.Evsarix.ExecuteApi ("unknownApi", new Hashtable ());
    Assert.Equal (new[] { "response 7" }, mine.Calls);
    Assert.Equal (new[] { "failure ApiNotFoundException" }, unknown.Calls);
  }

  [Fact]
  public void AppEventsReachTheNativeSideWithTheirParameters ()
  {
    Assert.Contains ("[native] report featured {}", Player.Shared.Press ("featured"));
    // The featured button sends empty parameters, and a direct report shows a Hashtable entry
    // arriving as JSON.
    Assert.Contains ("[native] report level {\"n\":2}", Player.Shared.Run (() => AppEvents.report ("level", new Hashtable { { "n", 2 } })));
  }

  [Fact]
  public void TakeoverLoadsAsTheBuiltinUISettingSays ()
  {
    Assert.False (Takeovers.HasTakeover ("featured"));
    Assert.Contains ("loadTakeover tapjoy featured {} shown by the built-in UI", Player.Shared.Press ("Load Takeover"));
    Assert.True (Takeovers.HasTakeover ("featured"));
    // After Should not Show, the next load is logged as not shown. Should Show then puts the
    // setting back for later presses.
    Assert.Contains ("not shown", Player.Shared.Press ("Should not Show", "Load Takeover", "Should Show"));
  }

  [Fact]
  public void BannerLoadsWithItsZoneSettingsAndChangesState ()
  {
    string log = Player.Shared.Press ("LoadBannerAd", "Hide", "Show", "Remove", "Show");
    // The banner's object id is read from the load log, up to the <, so that the native lines can
    // be matched by it. After Remove, Show finds the banner no longer loaded.
    string id = Regex.Match (log, "OnBannerAdLoad\\] objectId = (\\S+)<").Groups [1].Value;
    Assert.Contains ("loadBannerAd tapjoy {} " + id + " BOTTOM_CENTER Size320x50 shown", log);
    Assert.Contains (id + " hidden\n[native] " + id + " shown\n[native] " + id + " removed\n[native] " + id + " is not loaded", log);
    // Loading the zone adZone directly gives TOP_CENTER, not the demo banner's BOTTOM_CENTER.
    Assert.Contains ("TOP_CENTER", Player.Shared.Run (() => BannerAds.LoadBannerAd ("adZone", null)));
  }
}
