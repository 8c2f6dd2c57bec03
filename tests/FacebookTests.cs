/*
 * Presses the Facebook row's buttons and checks that each request reaches the native bridge as
 * sent, with the login state it was made in.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class FacebookTests
{
  [Fact]
  public void EachRequestReachesTheBridgeAsSent ()
  {
    // Deleting the old file means that the 67 bytes reported come from this run's capture.
    File.Delete (Path.Combine (Application.persistentDataPath, "Screenshot.png"));
    // Facebook/Execute Api names the heading because another row also has an Execute Api button.
    string log = Player.Shared.Press ("Log in", "Show Dialog", "Facebook/Execute Api", "Snapshot and Upload Photo", "Log out", "Show Dialog");
    Assert.Contains ("[native] loginForRead (logged in)\n[native] showDialog feed [] [] (logged in)", log);
    Assert.Contains ("[native] executeApi /fql [q=SELECT uid, name, pic_square FROM user WHERE uid IN (SELECT uid2 FROM friend WHERE uid1 = me() LIMIT 1)] [publish_actions] GET (logged in)", log);
    Assert.Contains ("/Screenshot.png 67 bytes [message=Evsarix Demo Upload Photo Message] [] (logged in)", log);
    Assert.Contains ("[native] logout (logged out)\n[native] showDialog feed [] [] (logged out)", log);
  }
}
