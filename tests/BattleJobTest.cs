using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static HostRun;

/// <summary>
/// The tutorial stage and a normal stage, cleared and failed.
/// The player taps to attack (touch and release on the track-ball pad's centre, then holds still to
/// stop), flicks across the pad to move, and serves with the hold-sushi button. The tests fix the
/// random seed as a stage starts, so its map and fight repeat.
/// Data: planets 1 and 2 have 12x12 maps, one NPC house (the area above the stall) and one nest;
/// event 5 starts planet 2's battle; a skill item on board 1 opens the character's active skill.
/// </summary>
public class BattleJobTest
{
	const string ATTACK = "touch 640 140\nframes 1\nrelease\nframes 10\ntouch 640 140\nframes 14\nrelease\nframes 2\n";
	const string STOP = "touch 640 140\nframes 14\nrelease\nframes 2\n";

	static string Flick(int nX, int nY, int nCount = 1)
	{
		return string.Concat(Enumerable.Repeat("touch 640 140\nframes 1\ntouch " + nX + " " + nY + "\nframes 1\nrelease\nframes 8\n", nCount));
	}

	static string Repeat(string str, int nCount) { return string.Concat(Enumerable.Repeat(str, nCount)); }

	/// <summary>The next launch, through the world start's events, to planet 2 (seeded).</summary>
	static readonly string TO_PLANET2 = "frames 125\ntap UITitle OK\nframes 80\ntap UIInformation Cancel\nframes 50\ntap UILogin OK\nframes 150\n"
		+ Repeat("tap UIBustupEventWindow Tap\nframes 60\n", 8)
		+ "tap UIWorld Select01\nframes 5\ncall UnityEngine.Random set_seed 3\ntap UIWorld Select01\nframes 90\n";
	/// <summary>Planet 2: up to the NPC house and round it (a customer is invited), back to the stall.</summary>
	static readonly string ROUND_THE_HOUSE = Flick(540, 240, 6) + STOP
		+ Flick(540, 140, 2) + STOP + Flick(740, 140, 2) + STOP + Flick(740, 140, 2) + STOP + Flick(540, 140, 2) + STOP;

	/// <summary>First launch to the name entry; money and planet 1's clear stand for the tutorial's.</summary>
	static void PastTheTutorial(HostRun run)
	{
		run.Run("frames 125\ntap UITitle OK\nframes 5\ntap UITerms Select02\nframes 3\n"
			+ "set UIInputUserName m_LabelUserName Taro\ncall UIInputUserName OnClickButton_OK OK\nframes 80");
		foreach (var cEdit in new[] { ("user_basic.json", "\"gameMoney\"\\s*:\\s*0", "\"gameMoney\" : 100"), ("quest_progress.json", "(\"planetClearFlag\"\\s*:\\s*\\[\\s*)0", "${1}2") })
		{
			string strFile = Directory.GetFiles(Path.Combine(run.WorkDir, "kii_store"), cEdit.Item1, SearchOption.AllDirectories).Single();
			File.WriteAllText(strFile, Regex.Replace(File.ReadAllText(strFile), cEdit.Item2, cEdit.Item3));
		}
	}

	static string Store(HostRun run, string strFile)
	{
		return Regex.Replace(File.ReadAllText(Directory.GetFiles(Path.Combine(run.WorkDir, "kii_store"), strFile, SearchOption.AllDirectories).Single()), "\\s", "");
	}

	[Fact]
	public void TheTutorialClearsAtTwelveKillsWithoutAResultScreenAndIsReported()
	{
		using (var run = new HostRun())
		{
			string strLog = run.Run("frames 125\ntap UITitle OK\nframes 5\ntap UITerms Select02\nframes 3\n"
				+ "set UIInputUserName m_LabelUserName Taro\ncall UIInputUserName OnClickButton_OK OK\nframes 300\n"
				+ "call UnityEngine.Random set_seed 3\ntap UIBustupEventWindow Tap\nframes 60\nshow\n"
				+ Repeat(ATTACK, 10) + "call GameParam GetResultPlayerKillNum\n" + Repeat(ATTACK, 50) + "frames 300\nshow");
			string[] astrShow = Shows(strLog);
			Assert.DoesNotContain("Exception", strLog);
			// The opening event, then planet 1 in tutorial mode: the goal is the kill count.
			Assert.Contains("[ Check Event Timing : eBEBOOT_OPENING ] [ Find Event ID : 1 ]", strLog);
			Assert.StartsWith("scene: SceneAction (ePLAY)", astrShow[0]);
			Assert.Contains("m_SellGoalLabel: 12", astrShow[0]);
			Assert.Matches("GameParam.GetResultPlayerKillNum = ([1-9]|1[01])\n", strLog);
			// The clear skips the result screen and ends in the update hub.
			Assert.Contains("[ Check Event Timing : eBEBOOT_ACTION_SUCCESS ]", strLog);
			Assert.DoesNotContain("ui UIResult [Open]", strLog);
			Assert.StartsWith("scene: SceneUpdate", astrShow[1]);
			// ClearQuest: planet 1 clear, the opening event's flag, the enemy met, and the money for
			// the sushi carried home (nothing was sold).
			Assert.Contains("\"planetClearFlag\":[2,", Store(run, "quest_progress.json"));
			Assert.Contains("\"eventFlag\":[2,", Store(run, "event_info.json"));
			Assert.Contains("\"collectionFlag\":[2,", Store(run, "collection_enemy.json"));
			Assert.Matches("\"gameMoney\":[1-9][0-9]*,", Store(run, "user_basic.json"));
		}
	}

	[Fact]
	public void ANormalStageClearsBySellingAndReportsAndRetiringOrTheStallBreakingFailsUnreported()
	{
		using (var run = new HostRun())
		{
			PastTheTutorial(run);

			// Planet 2: up to the NPC house and round it (a customer is invited), back to the stall,
			// then fight beside it and serve the customers who sit down.
			string strLog = run.Run(TO_PLANET2 + "show\n"
				+ "tap UIBustupEventWindow Tap\nframes 30\nshow\n"
				+ ROUND_THE_HOUSE
				+ Flick(640, 240, 2) + STOP + Flick(640, 40, 2) + STOP + Flick(640, 40, 2) + STOP + Flick(640, 240, 2) + STOP
				+ "tap UIActionInfo Select01\nframes 10\nshow\ntap UIPauseMenu Cancel\nframes 10\n"
				+ Flick(740, 40, 6) + STOP + Repeat(ATTACK + "tap UIHoldSushiButton NigiriHold\nframes 10\n", 80) + "frames 200\nshow\n"
				+ "tap UIResultLevelUpStatus OK\nframes 230\nshow\n"
				+ string.Concat(new[] { "GetItem", "Sales", "Shipment", "Quest" }.Select((t, i) => "tap UIResult Select0" + i + "\nframes 20\nshow\ntap UIResult" + t + "Detail OK\nframes 20\n"))
				+ "tap UIResult OK\nframes 30\ncall UISystemDialog OnClickButton_00 x\nframes 150\nshow");
			string[] astrShow = Shows(strLog);
			Assert.DoesNotContain("Exception", strLog);
			Assert.DoesNotContain("[Num1]", strLog);	// the pause menu's and the result's challenge rows
			// The world start played events 2, 3 and 4 (a chain); planet 2's start plays event 5 in the battle.
			Assert.Contains("[ Check Event Timing : eBEBOOT_WORLD_START ] [ Find Event ID : 4 ]", strLog);
			Assert.StartsWith("scene: SceneAction (eSTART_EVENT_PLAY)", astrShow[0]);
			Assert.Contains("m_cMessage: Serve the customers to clear this planet.", astrShow[0]);
			astrShow = astrShow.Skip(1).ToArray();
			Assert.StartsWith("scene: SceneAction (ePLAY)", astrShow[0]);
			Assert.Contains("m_SellGoalLabel: 3", astrShow[0]);
			Assert.Matches("played: .*, BATTLE_NORMAL_02, ", astrShow[0]);	// the planet's BGM
			// A pause after the NPC house was found: the menu with its minimap and the challenges.
			Assert.Contains("ui UIPauseMenu [Open]", astrShow[1]);
			Assert.Contains("m_MinimapTexture: []", astrShow[1]);
			Assert.Contains("Label_Reward: CHALLENGE_REWARD_MONEY 100", astrShow[1]);
			// The result screen: the level block (the level and exp the clear saved, and the exp to the
			// table's next level) and the level-up's status panel, whose OK goes on to the clear time, kills,
			// experience, sales; its tabs open the rewards, sales, sushi carried home and challenges; then its
			// OK leads to the hub and the map.
			Assert.StartsWith("scene: SceneAction (eRESULT)", astrShow[2]);
			Match cLv = Regex.Match(astrShow[2], "m_cLabelLv: LV0 ([0-9]+)SLASH50\n    m_cLabelTotalExp: ([0-9]+)\n    m_cLabelNextExp: ([0-9]+)\n");
			int nLv = int.Parse(cLv.Groups[1].Value), nExp = int.Parse(cLv.Groups[2].Value);
			var cTable = new LevelUpDB();
			cTable.LoadData(File.ReadAllText(Path.Combine(ResourcesDir(), "Chara/Data/level_up_db.json")));
			Assert.Equal(cTable.GetExp(nLv), nExp + int.Parse(cLv.Groups[3].Value));
			Assert.Contains("ui UIResultLevelUpStatus [Open]", astrShow[2]);
			astrShow = astrShow.Skip(1).ToArray();
			Assert.Contains("ui UIResult [Open]", astrShow[2]);
			int nSales = int.Parse(Regex.Matches(astrShow[2], "Label_Count: ([0-9,]+)")[3].Groups[1].Value.Replace(",", ""));
			int nReward = int.Parse(Regex.Match(astrShow[2], "m_cGetItemTitle: TAG_MONEY ([0-9]+)").Groups[1].Value);
			Assert.True(nSales >= 300);
			Assert.Matches("ui UIResultGetItemDetail \\[Open\\]\n    Label_Name: REWARD\n    Label_DetailLeft: " + nReward, astrShow[3]);
			Assert.Matches("ui UIResultSalesDetail \\[Open\\]\n    Label_Name: .*\n    Label_MoneyCount: [0-9]+×[0-9]+\n    Label_StockCount: [0-9]+", astrShow[4]);
			Assert.Matches("ui UIResultShipmentDetail \\[Open\\]\n    Label_Name: .*\n    Label_MoneyCount: [0-9]+×[0-9]+", astrShow[5]);
			Assert.Matches("ui UIResultQuestDetail \\[Open\\]\n    m_cChallengeLabel: .*\n    Label_QuestTitle: CHALLENGE_DETAIL_KILLING_TOTAL", astrShow[6]);
			Assert.StartsWith("scene: SceneWorld", astrShow[7]);
			// ClearQuest: the sales and the clear reward are added to the money, planet 2 is clear,
			// the character gained.
			Assert.Contains("\"gameMoney\":" + (100 + nSales + nReward) + ",", Store(run, "user_basic.json"));
			Assert.Contains("\"planetClearFlag\":[6,", Store(run, "quest_progress.json"));
			Assert.Contains("\"eventFlag\":[60,", Store(run, "event_info.json"));	// events 2 to 4, and 5 sent with the clear
			Assert.Contains("\"level\":" + nLv + ",\"exp\":" + nExp + ",", Store(run, "ch_1.json"));
			string strChara = Regex.Match(Store(run, "ch_1.json"), "\"level\".*?\"exp\":[0-9]+").Value;
			string[] astrClear = Regex.Matches(Store(run, "quest_progress.json"), "\"(planet|challenge)ClearFlag\":\\[.*?\\]").Select(m => m.Value).ToArray();
			Assert.Equal(2, astrClear.Length);

			// A skill item drawn with the money earned and put on board 1 opens the character's
			// active skill, which the status top names: on planet 3 hits fill its gauge and the skill button fires it.
			// Then retire from the pause menu, and again with the stall's life run out.
			const string YES = "call UISystemDialog OnClickButton_00 x\nframes 60\n";
			strLog = run.Run("frames 125\ntap UITitle OK\nframes 80\ntap UIInformation Cancel\nframes 150\n"
				+ "tap UIMenuTop Category04\nframes 10\ntap UIGachaTop Select03\nframes 30\ncall KiiCorp.Cloud.Storage.GameServer TestSetSeed 1\ntap UISkillGacha Select00\nframes 5\n" + YES
				+ "touch 10 10\nframes 2\nrelease\nframes 30\ntap UISkillGacha Cancel\nframes 30\n"
				+ "tap UIMenuTop Category02\nframes 60\ntap UICharaChange ButtonSkill\nframes 60\ntap UISkillDetail Panel_Select00\nframes 60\n"
				+ "tap UISkillEquip Button_Skill_Select0000\nframes 2\ntap UISkillEquip Category00\nframes 2\ntap UISkillEquip OK\nframes 2\n" + YES
				+ "tap UISkillDetail Cancel\nframes 60\nshow\ntap UICharaChange Cancel\nframes 60\ncall GameParam GetGameMoney\n"
				+ "tap UIWorld Select02\nframes 5\ntap UIWorld Select02\nframes 120\ncall GameParam IsUnlockActiveSkill 0\n"
				+ Repeat(ATTACK, 10) + "call GameParam GetPlayerSkillGauge 0\ntap UISkillButton Select01\nframes 1\ncall GameParam GetPlayerSkillGauge 0\n"
				+ "tap UIActionInfo Select01\nframes 10\ntap UIPauseMenu Select01\nframes 10\ncall UISystemDialog OnClickButton_02 x\nframes 30\nshow\nframes 200\nshow\n"
				+ "tap UIWorld Select02\nframes 5\ntap UIWorld Select02\nframes 90\n"
				+ "call GameParam SetSushiStallLife 1300\nframes 16\ncall GameParam GetSushiStallLife\n"
				+ "call GameParam SetSushiStallLife 20\nframes 64\ncall GameParam GetSushiStallLife\nframes 150\nshow\nframes 40\nshow\nframes 200\nshow");
			astrShow = Shows(strLog);
			Assert.DoesNotContain("Exception", strLog);
			Assert.Contains("m_LabelSkill1: ACTIVE_SKILL_001", astrShow[0]);	// the status top names it
			astrShow = astrShow.Skip(1).ToArray();
			Assert.Contains("GameParam.IsUnlockActiveSkill = True", strLog);
			Assert.Contains("GameParam.GetPlayerSkillGauge = 1\n> tap UISkillButton Select01\n", strLog);
			Assert.Contains("GameParam.GetPlayerSkillGauge = 0\n", strLog);
			Assert.Contains(", PL_SKILL01, ", astrShow[0]);
			Assert.StartsWith("scene: SceneAction (eGAMEOVER)", astrShow[0]);
			Assert.Contains("eBEBOOT_ACTION_RETIRE", strLog);
			Assert.Contains("m_cInfoLabel0: [000000FF]INFO_BAR_DNG_GAMEOVER", astrShow[0]);
			Assert.StartsWith("scene: SceneWorld", astrShow[1]);
			// The stall loses 10 every half second above a fifth of its life, 5 below; at 0 a
			// six-second countdown runs before the stage fails, its number shown with an alert.
			Assert.Contains("GameParam.GetSushiStallLife = 1290\n", strLog);
			Assert.Contains("GameParam.GetSushiStallLife = 0\n", strLog);
			Assert.StartsWith("scene: SceneAction (ePLAY)", astrShow[2]);
			Assert.Contains("m_cCountDownLabel: 0\n", astrShow[2]);
			Assert.Equal(6, Regex.Matches(astrShow[2], "ALERT02").Count);	// 5 to 0
			Assert.StartsWith("scene: SceneAction (eGAMEOVER)", astrShow[3]);
			Assert.Contains("eBEBOOT_ACTION_STALL_BREAK", strLog);
			Assert.StartsWith("scene: SceneWorld", astrShow[4]);
			// Nothing was reported.
			Assert.Contains("\"gameMoney\":" + Regex.Match(strLog, "GetGameMoney = ([0-9]+)").Groups[1].Value + ",", Store(run, "user_basic.json"));
			Assert.Contains(strChara + ",", Store(run, "ch_1.json"));
			Assert.All(astrClear, str => Assert.Contains(str, Store(run, "quest_progress.json")));
		}
	}

	[Fact]
	public void WithTheGoalMetAndCustomersSeatedANormalStageClearsThirtySecondsLater()
	{
		using (var run = new HostRun())
		{
			PastTheTutorial(run);

			// Planet 2: round the NPC house, so customers sit at the stall; then the goal is met.
			string strLog = run.Run(TO_PLANET2 + "tap UIBustupEventWindow Tap\nframes 30\n" + ROUND_THE_HOUSE
				+ "frames 200\ncall GameParam SetResultSellFoodNum 3\nframes 600\nshow\nframes 400\nshow");
			string[] astrShow = Shows(strLog);
			Assert.DoesNotContain("Exception", strLog);
			Assert.StartsWith("scene: SceneAction (ePLAY)", astrShow[0]);	// 20 seconds on
			Assert.StartsWith("scene: SceneAction (eGAMECLEAR", astrShow[1]);
		}
	}

	[Fact]
	public void TheClearConditionsAndTheResultMoneyAndExperienceFollowTheRules()
	{
		try
		{
			Engine.Reset();
			Engine.ResourcesRoot = HostRun.ResourcesDir();
			ShopDatabaseManager cShop = ShopDatabaseManager.CreateInstance();
			cShop.Start();
			Assert.True(cShop.LoadRequest());
			GameParam.InitParam();
			GameParam.InitResult();

			// Tutorial: twelve kills; normal: the planet's number of sushi sold.
			GameParam.SetActionGameMode(EACTION_GAME_MODE.TUTORIAL);
			GameParam.SetResultPlayerKillNum(11);
			Assert.False(SceneAction.IsClear());
			GameParam.SetResultPlayerKillNum(12);
			Assert.True(SceneAction.IsClear());
			GameParam.SetActionGameMode(EACTION_GAME_MODE.NORMAL);
			GameParam.SetClearFoodNum(3);
			Assert.Equal(100, GameParam.SellFood(1));
			Assert.Equal(300, GameParam.SellFood(2));
			Assert.False(SceneAction.IsClear());
			GameParam.SetBoostItemUse(EBOOST_ITEM_TYPE.eGAME_MONEY_X2, true);
			GameParam.SellFood(1);
			Assert.True(SceneAction.IsClear());
			Assert.Equal(3, GameParam.GetResultSellFoodNum());
			Assert.Equal(100 + 300 + 200, GameParam.GetResultMoney());

			// Sushi still carried at the end is worth a tenth of its price.
			GameParam.AddActionFood(2, 3);
			Assert.Equal(90, GameParam.GetResultPlayerFoodMoney());

			// Experience: the boost doubles it.
			GameParam.AddResultExp(5);
			GameParam.SetBoostItemUse(EBOOST_ITEM_TYPE.eEXP_X2, true);
			GameParam.AddResultExp(5);
			Assert.Equal(15, GameParam.GetResultExp());
		}
		finally
		{
			Engine.Reset();
			GameParam.InitParam();
		}
	}

	class PlayerChara : CharaBase { public PlayerChara() { m_eType = ECHARA_TYPE.ePLAYER; } }

	[Fact]
	public void APlayerHitAfterTheClearLosesNoLife()
	{
		try
		{
			Engine.Reset();
			GameParam.InitParam();
			GameParam.InitResult();
			GameParam.SetActionGameMode(EACTION_GAME_MODE.TUTORIAL);
			GameParam.SetResultPlayerKillNum(12);
			var cPlayer = new PlayerChara();
			cPlayer.SetLifeMax(5);
			cPlayer.SetLife(5);
			cPlayer.CalcDamage(3, ECHARA_ATTACKTYPE.eNPC);
			Assert.Equal(5, cPlayer.GetLife());
		}
		finally
		{
			Engine.Reset();
			GameParam.InitParam();
		}
	}
}
