/*
 * Presses the demo's test row buttons and checks that each message, crash and API response they
 * trigger is logged.
 */
using Xunit;

public class TestRowTests
{
  [Fact]
  public void MessageCallbacksAreLogged ()
  {
    string log = Player.Shared.Press ("TextMessage Callback", "UntypedMessage Callback", "Push Message Callback");
    Assert.Contains ("[OnTextMessageReceive] {\"text\":\"Hello from the native side\"}", log);
    Assert.Contains ("[OnUntypedMessageReceive] {\"text\":\"An untyped message\"}", log);
    Assert.Contains ("[OnPushMessageReceive] {\"text\":\"A push message\"}", log);
  }

  [Fact]
  public void CrashIsLoggedAndTheNextButtonStillWorks ()
  {
    // The crash shows up as an error line on the captured error stream, and the next button still
    // logs its message.
    string log = Player.Shared.Press ("Crash Callback", "TextMessage Callback");
    Assert.Contains ("Error: System.NullReferenceException", log);
    Assert.Contains ("[OnTextMessageReceive]", log);
  }

  [Fact]
  public void ApiResponseReachesTheApiHandler ()
  {
    Assert.Contains ("[HandleResponse] apiPayload = {\"text\":\"A response from Test\"}", Player.Shared.Press ("Api Response"));
  }
}
