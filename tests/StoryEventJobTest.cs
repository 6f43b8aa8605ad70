using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static HostRun;

/// <summary>
/// Story events play through UIBustupEventWindow, chain, skip, and save their
/// flags and params through KiiCmdEventEntity outside a battle; in a battle they are kept locally.
/// Data: event 1 (opening); 2, 3 and 4 start with the world once planet 1 is clear: 2 chains to 3
/// (sets param 2, unlocks stall type 2), which chains to 4 (needs param 2 >= 1); 5 starts planet 2's battle.
/// </summary>
public class StoryEventJobTest
{
	const string FIRST_LAUNCH = "frames 300\ntap UITitle OK\nframes 60\ntap UITerms Select02\nframes 60\n"
		+ "set UIInputUserName m_LabelUserName Taro\ncall UIInputUserName OnClickButton_OK OK\nframes 300\n";

	/// <summary>What each `show` printed, in order.</summary>

	[Fact]
	public void EventsPlayTapThroughAndTheirFlagsAndParamsAreSavedAndOpenTheStallMenu()
	{
		using (var run = new HostRun())
		{
			string strLog = run.Run(FIRST_LAUNCH + "show\ntap UIBustupEventWindow Tap\nframes 60\ncall GameParam GetEventFlag 1");
			string[] astrShow = Shows(strLog);
			Assert.Contains("[ Check Event Timing : eBEBOOT_OPENING ] [ Find Event ID : 1 ]", strLog);
			Assert.Contains("m_cMessage: EVENT 0001", astrShow[0]);
			Assert.Contains("m_cCharaLeft: [ui_event_chr_001]", astrShow[0]);
			Assert.Contains("GameParam.GetEventFlag = True", strLog);

			// stands for the tutorial's clear: money and planet 1's clear; the next launch goes to the galaxy map
			foreach (var cEdit in new[] { ("user_basic.json", "\"gameMoney\"\\s*:\\s*0", "\"gameMoney\" : 100"), ("quest_progress.json", "(\"planetClearFlag\"\\s*:\\s*\\[\\s*)0", "${1}2") })
			{
				string strFile = Directory.GetFiles(Path.Combine(run.WorkDir, "kii_store"), cEdit.Item1, SearchOption.AllDirectories).Single();
				File.WriteAllText(strFile, Regex.Replace(File.ReadAllText(strFile), cEdit.Item2, cEdit.Item3));
			}

			// The world start plays event 2, which chains to 3 and 3 to 4.
			strLog = run.Run("frames 125\ntap UITitle OK\nframes 80\ntap UIInformation Cancel\nframes 50\ntap UILogin OK\nframes 60\n"
				+ "call GameParam GetEventFlag 1\nshow\ntap UIBustupEventWindow Tap\nframes 60\ntap UIBustupEventWindow Tap\nframes 60\n"
				+ "tap UIBustupEventWindow Tap\nframes 60\nshow\ntap UIBustupEventWindow Tap\nframes 60\nshow\n"
				+ "tap UIBustupEventWindow Tap\nframes 60\nshow\ntap UIBustupEventWindow Tap\nframes 60\nframes 60\nshow\n"
				+ "tap UIBustupEventWindow Tap\nframes 60\nshow\n"
				+ "call GameParam GetEventFlag 3\ncall GameParam GetEventFlag 4\ncall GameParam GetEventParam 2\n"
				+ "call GameParam GetStallTypeUnlock 2\ncall BustupEventManager EasyCheckStartEvent eBEBOOT_WORLD_START\n"
				+ "tap UIMenuTop Category03\nframes 30\nshow");
			astrShow = Shows(strLog);
			Assert.StartsWith("scene: SceneWorld (eEVENT_PLAY)", astrShow[0]);
			Assert.Contains("GameParam.GetEventFlag = True", strLog.Substring(0, strLog.IndexOf("> show")));	// read back from the server
			Assert.Single(Regex.Matches(strLog, "Find Event ID : 2 ]"));	// once through, after the day's login bonus
			Assert.Contains("m_cStill: [still_001]", astrShow[0]);
			Assert.Contains("m_cMessage: Welcome back to the stall.", astrShow[1]);
			Assert.Contains("m_cCharaRight: [ui_event_chr_009]", astrShow[1]);
			Assert.Contains("m_cMessage: Let's set it up!", astrShow[2]);
			Assert.Contains("m_cCharaLeft: [ui_event_chr_001]", astrShow[2]);
			Assert.Contains("m_cMessage: The stall is yours now.", astrShow[3]);
			Assert.Contains("m_cStill: [still_001]", astrShow[3]);
			Assert.Contains("m_cMessage: Customise it from the stall menu.", astrShow[4]);	// the chained event
			Assert.DoesNotContain("m_cCharaLeft", astrShow[4]);
			Assert.Contains("ui UIBustupEventWindow [Close]", astrShow[5]);
			Assert.DoesNotContain("m_cChara", astrShow[5]);
			Assert.DoesNotContain("GameParam.GetEventFlag = False", strLog);
			Assert.Contains("GameParam.GetEventParam = 1", strLog);
			Assert.Contains("GameParam.GetStallTypeUnlock = True", strLog);
			Assert.Contains("BustupEventManager.EasyCheckStartEvent = 0", strLog);	// all played: none is chosen again
			Assert.Contains("ui UISushiStallTop [Open]", astrShow[6]);
		}
	}

	[Fact]
	public void ConditionsChooseTheEventAndChainSkipAndBattleModeFollowTheRules()
	{
		using (var run = new HostRun())
		{
			string log = run.Run("frames 300\n"
				+ "call BustupEventManager EasyCheckStartEvent eBEBOOT_WORLD_START\n"	// needs planet 1 cleared
				+ "call GameParam SetActionPlanetID 2\ncall BustupEventManager EasyCheckStartEvent eBEBOOT_ACTION_START\n"	// 5 needs planet 2
				+ "call BustupEventManager EasyPlayEvent 99\n"
				+ "call BustupEventManager EasySetActionEventMode True\n"
				+ "call BustupEventManager EasyPlayEvent 3\nframes 5\nshow\n"
				+ "tap UIBustupEventWindow m_cSkipButton\nframes 100\nshow\n"
				+ "tap UIBustupEventWindow Tap\nframes 30\n"
				+ "call BustupEventManager EasyPlayEvent 5\nframes 5\ntap UIBustupEventWindow Tap\nframes 30\n"
				+ "call BustupEventManager EasyGetPlayEventFlag\n"
				+ "call BustupEventManager EasyGetExecEventList\n"
				+ "call BustupEventManager EasyGetChangeEventParam\n"
				+ "call BustupEventManager EasyGetChangeEventParamValue\n"
				+ "call GameParam GetEventFlag 3\n"
				+ "call BustupEventManager EasyCheckStartEvent eBEBOOT_ACTION_START\n"		// played in this battle: left out
				+ "call BustupEventManager EasySetActionEventMode False\n"
				+ "call BustupEventManager EasyCheckStartEvent eBEBOOT_ACTION_START");
			Assert.Contains("[ Check Event Timing : eBEBOOT_WORLD_START ] [ Find Event ID : 0 ]", log);
			Assert.Contains("BustupEventManager.EasyCheckStartEvent = 5\n", log);
			Assert.Contains("BustupEventManager.EasyPlayEvent = False", log);
			Assert.Contains("m_cMessage: Welcome back to the stall.", log);
			// Skip drops the lines up to SKIP_END; the chain check counts the unsaved param 2 and picks 4.
			Assert.DoesNotContain("Let's set it up!", log);
			Assert.Contains("[ Check Event Timing : eBEBOOT_WORLD_START ] [ Find Event ID : 4 ]", log);
			Assert.Contains("m_cMessage: Customise it from the stall menu.", log);
			// In a battle nothing is sent: the flags and params wait for the quest result.
			Assert.Contains("BustupEventManager.EasyGetPlayEventFlag = False", log);
			Assert.Contains("BustupEventManager.EasyGetExecEventList = [3,4,5]", log);
			Assert.Contains("BustupEventManager.EasyGetChangeEventParam = [2]", log);
			Assert.Contains("BustupEventManager.EasyGetChangeEventParamValue = [1]", log);
			Assert.Contains("GameParam.GetEventFlag = False", log);
			Assert.DoesNotContain("KiiCmdEventEntity", log);
			int nLeftOut = log.IndexOf("BustupEventManager.EasyCheckStartEvent = 0\n", log.IndexOf("EasyGetChangeEventParamValue"));
			Assert.True(nLeftOut > 0);
			Assert.Contains("BustupEventManager.EasyCheckStartEvent = 5\n", log.Substring(nLeftOut));
		}
	}
}
