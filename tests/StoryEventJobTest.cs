using Xunit;

/// <summary>
/// Job 11 (issue 17): story events play through UIBustupEventWindow, chain, skip, and save their
/// flags and params through KiiCmdEventEntity outside a battle; in a battle they are kept locally.
/// Data: event 1 (opening), 3 (boot COMMON, chains, sets param 2, unlocks stall type 2),
/// 4 (boot COMMON, needs param 2 >= 1).
/// </summary>
public class StoryEventJobTest
{
	const string FIRST_LAUNCH = "frames 300\ntap UITitle OK\nframes 60\ntap UITerms Select02\nframes 60\n"
		+ "set UIInputUserName m_LabelUserName Taro\ncall UIInputUserName OnClickButton_OK OK\nframes 300\n";

	[Fact]
	public void OpeningEventPlaysOnFirstLaunchAndItsFlagIsSaved()
	{
		using (var run = new HostRun())
		{
			string log = run.Run(FIRST_LAUNCH + "show\ntap UIBustupEventWindow Tap\nframes 60\ncall GameParam GetEventFlag 1");
			Assert.Contains("[ Check Event Timing : eBEBOOT_OPENING ] [ Find Event ID : 1 ]", log);
			Assert.Contains("m_cMessage: EVENT 0001", log);
			Assert.Contains("m_cCharaLeft: [ui_event_chr_001]", log);
			Assert.Contains("GameParam.GetEventFlag = True", log);

			// The next launch reads the flag back from the server and does not play the opening again.
			log = run.Run("frames 300\ntap UITitle OK\nframes 300\ncall GameParam GetEventFlag 1\ncall GameParam GetEventFlag 3");
			Assert.Contains("[ Check Event Timing : eBEBOOT_OPENING ] [ Find Event ID : 0 ]", log);
			Assert.Contains("GameParam.GetEventFlag = True", log);
			Assert.Contains("GameParam.GetEventFlag = False", log);
		}
	}

	[Fact]
	public void ConditionsChooseTheEventAndChainSkipAndBattleModeFollowTheRules()
	{
		using (var run = new HostRun())
		{
			string log = run.Run("frames 300\n"
				+ "call BustupEventManager EasyCheckStartEvent eBEBOOT_WORLD_START\n"	// needs planet 1 cleared
				+ "call BustupEventManager EasyCheckStartEvent eBEBOOT_COMMON\n"		// 3 has no condition, 4 needs param 2
				+ "call BustupEventManager EasyPlayEvent 99\n"
				+ "call BustupEventManager EasySetActionEventMode True\n"
				+ "call BustupEventManager EasyPlayEvent 3\nframes 5\nshow\n"
				+ "tap UIBustupEventWindow m_cSkipButton\nframes 100\nshow\n"
				+ "tap UIBustupEventWindow Tap\nframes 30\n"
				+ "call BustupEventManager EasyGetPlayEventFlag\n"
				+ "call BustupEventManager EasyGetExecEventList\n"
				+ "call BustupEventManager EasyGetChangeEventParam\n"
				+ "call BustupEventManager EasyGetChangeEventParamValue\n"
				+ "call GameParam GetEventFlag 3\n"
				+ "call BustupEventManager EasyCheckStartEvent eBEBOOT_COMMON\n"		// played in this battle: left out
				+ "call BustupEventManager EasySetActionEventMode False\n"
				+ "call BustupEventManager EasyCheckStartEvent eBEBOOT_COMMON");
			Assert.Contains("[ Check Event Timing : eBEBOOT_WORLD_START ] [ Find Event ID : 0 ]", log);
			Assert.Contains("BustupEventManager.EasyCheckStartEvent = 3\n", log);
			Assert.Contains("BustupEventManager.EasyPlayEvent = False", log);
			Assert.Contains("m_cMessage: Welcome back to the stall.", log);
			// Skip drops the lines up to SKIP_END; the chain check counts the unsaved param 2 and picks 4.
			Assert.DoesNotContain("Let's set it up!", log);
			Assert.Contains("[ Check Event Timing : eBEBOOT_COMMON ] [ Find Event ID : 4 ]", log);
			Assert.Contains("m_cMessage: Customise it from the stall menu.", log);
			// In a battle nothing is sent: the flags and params wait for the quest result.
			Assert.Contains("BustupEventManager.EasyGetPlayEventFlag = False", log);
			Assert.Contains("BustupEventManager.EasyGetExecEventList = [3,4]", log);
			Assert.Contains("BustupEventManager.EasyGetChangeEventParam = [2]", log);
			Assert.Contains("BustupEventManager.EasyGetChangeEventParamValue = [1]", log);
			Assert.Contains("GameParam.GetEventFlag = False", log);
			Assert.DoesNotContain("KiiCmdEventEntity", log);
			int nLeftOut = log.IndexOf("BustupEventManager.EasyCheckStartEvent = 0\n", log.IndexOf("EasyGetChangeEventParamValue"));
			Assert.True(nLeftOut > 0);
			Assert.Contains("BustupEventManager.EasyCheckStartEvent = 3\n", log.Substring(nLeftOut));
		}
	}
}
