// Stand-in for SampleGUI, the on-screen log of the Noah SDK's sample, used by NoahHandler:
// its lines go to the log.
public static class SampleGUI
{
	public static void AddLogText(string text)
	{
		UnityEngine.Debug.Log(text);
	}
}
