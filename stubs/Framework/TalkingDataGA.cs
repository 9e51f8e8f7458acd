// Stand-in for the TalkingData analytics SDK class (global namespace as in Unity): the host prints the call.
public static class TalkingDataGA
{
	public static void DoSDKCallQuit() { System.Console.WriteLine("SDK TalkingDataGA.DoSDKCallQuit"); }
}
