using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using Xunit;
using static HostRun;
using static KiiRun;

/// <summary>
/// The galaxy map (pages, planet selection, quest detail, locked planets,
/// boosts) and the start of a stage through KiiCmdAceptQuest.
/// Data: galaxy 1 (planets 1..11, each opened by clearing the one before), galaxy 2 (planets 12..22)
/// opened by clearing planet 11.
/// </summary>
public class GalaxyMapJobTest
{
	[Fact]
	public void FromTheMapAPlanetIsChosenLockedOnesRefuseAndASecondTapStartsItsStage()
	{
		using (var run = new HostRun())
		{
			// First launch to the name entry, then the player's money stands for the tutorial's clear, as StartupJobTest does.
			run.Run("frames 125\ntap UITitle OK\nframes 5\ntap UITerms Select02\nframes 3\n"
				+ "set UIInputUserName m_LabelUserName Taro\ncall UIInputUserName OnClickButton_OK OK\nframes 80");
			string strStore = Path.Combine(run.WorkDir, "kii_store");
			string strBasic = Directory.GetFiles(strStore, "user_basic.json", SearchOption.AllDirectories).Single();
			File.WriteAllText(strBasic, Regex.Replace(File.ReadAllText(strBasic), "\"gameMoney\"\\s*:\\s*0", "\"gameMoney\" : 100"));

			// Second launch: information, the day's login bonus, then the map.
			string strLog = run.Run("frames 125\ntap UITitle OK\nframes 80\ntap UIInformation Cancel\nframes 50\n"
				+ "tap UILogin OK\nframes 150\nshow\n"
				+ "tap UIWorld Right\nframes 5\ntap UIWorld Select01\nframes 5\nshow\n"
				+ "tap UIWorld Select01\nframes 5\nshow\ncall UISystemDialog OnClickButton_00 x\nframes 5\n"
				+ "tap UIWorld Select00\nframes 5\ntap UIWorld Sprite_Ring01\nframes 5\nshow\n"
				+ "tap UIWorldQuest Close\nframes 5\nshow\n"
				+ "tap UIWorld Select00\nframes 60\ncall GameParam GetActionPlanetID");
			string[] astrShow = Shows(strLog);
			// One galaxy is open: its first planet is chosen and "Right" keeps the page.
			Assert.StartsWith("scene: SceneWorld (eSELECT_WORLD)", astrShow[0]);
			Assert.Contains("m_cPlanetLabel: PLANET_WATER_A_010", astrShow[0]);
			Assert.Matches("played: .*, SPACE_01", astrShow[0]);	// the map's BGM
			Assert.Contains("m_TitleLabel: WARLD_010", astrShow[1]);
			Assert.Contains("[host] tap Right: not shown", strLog);	// the page arrows are hidden
			// A first tap on planet 2 shows its name and challenge count; a second one answers that it is locked.
			Assert.Contains("m_cPlanetLabel: PLANET_WATER_A_020", astrShow[1]);
			Assert.Contains("m_cChallengeClearLabel: x 0", astrShow[1]);
			Assert.DoesNotContain("dialog", astrShow[1]);
			Assert.Contains("dialog m_lbTitle: DIALOG_WARNING_TITLE | m_lbMessage: DUNGEON_LIMITATION_DIALOG2", astrShow[2]);
			// Back on planet 1, the ring opens its challenges.
			Assert.Contains("m_cPlanetLabel: PLANET_WATER_A_010", astrShow[3]);
			Assert.Contains("ui UIWorldQuest [Open]", astrShow[3]);
			Assert.Contains("m_cChallengeLabel: CHALLENGE_NAME_WARLD001_STAGE001", astrShow[3]);
			Assert.Contains("Label_QuestTitle: CHALLENGE_DETAIL_KILLING_TOTAL 12", astrShow[3]);
			Assert.Contains("Label_RewradItem: CHALLENGE_REWARD_MONEY 100", astrShow[3]);
			Assert.Contains("ui UIWorldQuest [Close]", astrShow[4]);
			// The second tap on planet 1 accepts the quest and the battle scene starts on planet 1.
			string strAfter = strLog.Substring(strLog.LastIndexOf("> tap UIWorld Select00"));
			Assert.Contains("SceneManager.StartNewScene: [SceneAction]", strAfter);
			Assert.Contains("GameParam.GetActionPlanetID = 1", strAfter);

			string strProgress = File.ReadAllText(Directory.GetFiles(strStore, "quest_progress.json", SearchOption.AllDirectories).Single());
			Assert.Matches("\"planetNewFlag\"\\s*:\\s*\\[\\s*2,", strProgress);	// bit 1: planet 1 has been tried
			byte[] abySave = SaveUtil.Load(Path.Combine(run.WorkDir, "save/appsave.dat"), "PLACEHOLDER_KEY!");
			Assert.Equal(1, JsonUtil.Deserialize<AppSaveData>(Encoding.UTF8.GetString(abySave)).m_nLocalLastPlayPlanetID);
		}
	}

	/// <summary>The galaxy tables and the player's state, in-process, as the title's load leaves them.</summary>
	static GalaxyManager LoadGalaxy()
	{
		Engine.Reset();
		Engine.ResourcesRoot = ResourcesDir();
		var cGalaxy = new GalaxyManager();
		cGalaxy.Start();
		GameParam.InitParam();
		GameParam.SetQuestProgressUsrd(new QuestProgressUsrd());
		GameParam.SetUserBasicUsrd(new UserBasicUsrd());
		return cGalaxy;
	}

	[Fact]
	public void APlanetOpensWhenTheOneBeforeIsClearAndTheSecondGalaxyAfterTheBoss()
	{
		try
		{
			GalaxyManager cGalaxy = LoadGalaxy();
			cGalaxy.InitGalaxyList();
			Assert.Single(cGalaxy.GetEnableGalaxy());
			Assert.True(cGalaxy.IsPlanetOpened(1));
			Assert.False(cGalaxy.IsPlanetOpened(2));
			Assert.Equal(1, cGalaxy.GetPlanetOpenedBegin());

			GameParam.SetPlanetClear(1);
			cGalaxy.InitGalaxyList();
			Assert.True(cGalaxy.IsPlanetOpened(2));
			Assert.False(cGalaxy.IsPlanetOpened(3));

			GameParam.SetPlanetClear(11);
			cGalaxy.InitGalaxyList();
			Assert.Equal(new[] { 1, 2 }, cGalaxy.GetEnableGalaxy().Select(g => g.ID));
			Assert.True(cGalaxy.IsPlanetOpened(12));
			Assert.False(cGalaxy.IsPlanetOpened(13));
		}
		finally
		{
			Engine.Reset();
		}
	}

	[Fact]
	public void PagesTurnOnlyWithTwoGalaxiesAndWrapAndBoostsToggleOnlyWhenOwned()
	{
		Action<string> cLog = Engine.Log;
		CharaData cChara = CharaData.s_cInstance;
		try
		{
			// The resident objects, and the tables the map reads.
			GalaxyManager cGalaxy = LoadGalaxy();
			var cHost = new GameHost(TextWriter.Null);
			cHost.Boot("GalaxyMapTest");
			cHost.Frames(1);
			ShopDatabaseManager cShop = ShopDatabaseManager.CreateInstance();
			cShop.Start();
			Assert.True(cShop.LoadRequest());
			SushiStallDBManager.CreateInstance().LoadData();
			new CharaData().Start();
			GameParam.SetPlanetClear(11);
			GameParam.SetActionPlanetID(1);
			Engine.CreateBootObject("UIWorldBG", WorldScene.BeforeAwake, typeof(UIWorldBG));
			var cWorld = Engine.CreateBootObject("UIWorld", WorldScene.BeforeAwake, typeof(UIWorld)).GetComponent<UIWorld>();
			cWorld.Show();
			cHost.Frames(2);
			Assert.Equal(1, cWorld.GetGalaxyID());

			cHost.Tap("UIWorld", "Right");
			cHost.Frames(3);
			Assert.Equal(2, cWorld.GetGalaxyID());
			Assert.Equal(12, GameParam.GetActionPlanetID());
			Assert.Equal("PLANET_SAND_A_030", cWorld.m_cPlanetLabel.text);
			cHost.Tap("UIWorld", "Select01");	// the shown page's button, not the hidden page's one of that name
			cHost.Frames(3);
			Assert.Equal(13, GameParam.GetActionPlanetID());
			// Each page shows its galaxy's background.
			Assert.Contains("m_cCurTexture: [ui_planet_bg_02]", cHost.Show());
			cHost.Tap("UIWorld", "Right");
			cHost.Frames(3);
			Assert.Equal(1, cWorld.GetGalaxyID());
			Assert.Contains("m_cCurTexture: [ui_planet_bg_01]", cHost.Show());
			Assert.Equal(1, GameParam.GetActionPlanetID());
			cHost.Tap("UIWorld", "Left");
			cHost.Frames(3);
			Assert.Equal(2, cWorld.GetGalaxyID());

			// No money boost owned: the tap changes nothing. With one, it toggles on and off.
			cHost.Tap("UIWorld", "BoostCoin");
			cHost.Frames(1);
			Assert.False(cWorld.m_cBoostMoneyCheck.enabled);
			GameParam.SetBoostItem(EBOOST_ITEM_TYPE.eGAME_MONEY_X2, 1);
			cHost.Tap("UIWorld", "BoostCoin");
			cHost.Frames(1);
			Assert.True(cWorld.m_cBoostMoneyCheck.enabled);
			cHost.Tap("UIWorld", "BoostCoin");
			cHost.Frames(1);
			Assert.False(cWorld.m_cBoostMoneyCheck.enabled);
		}
		finally
		{
			Engine.Reset();
			Engine.Log = cLog;
			CharaData.s_cInstance = cChara;
		}
	}

	[Fact]
	public void AcceptingAQuestMarksThePlanetTriedAndSpendsOneOfEachBoostUsedButNoneNotOwned()
	{
		string strStore = Path.Combine(Path.GetTempPath(), "kiimap_" + Guid.NewGuid().ToString("N"));
		Engine.Reset();
		Kii.StoreDir = strStore;
		GameParam.InitParam();
		try
		{
			Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdCreateUser("map1", "pass1", "Taro")));
			Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdLoadUserBasicData()));
			Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdLoadQuestProgressData()));
			GameParam.SetBoostItem(EBOOST_ITEM_TYPE.eEXP_X2, 2);
			GameParam.SetBoostItem(EBOOST_ITEM_TYPE.eGAME_MONEY_X2, 1);
			Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdAceptQuest(3, new[] { EBOOST_ITEM_TYPE.eEXP_X2, EBOOST_ITEM_TYPE.eEXP_X2, EBOOST_ITEM_TYPE.eGAME_MONEY_X2 })));
			// A boost not owned refuses the whole request.
			Assert.Equal(EAPI_RESULT.eERR_BAD_REQUEST, Run(new KiiCmdAceptQuest(4, new[] { EBOOST_ITEM_TYPE.eGAME_MONEY_X2 })));

			GameParam.InitParam();
			Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdLoadUserBasicData()));
			Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdLoadQuestProgressData()));
			Assert.Equal(1, GameParam.GetBoostItem(EBOOST_ITEM_TYPE.eEXP_X2));
			Assert.Equal(0, GameParam.GetBoostItem(EBOOST_ITEM_TYPE.eGAME_MONEY_X2));
			Assert.False(GameParam.GetPlanetNew(3));
			Assert.True(GameParam.GetPlanetNew(4));
		}
		finally
		{
			Engine.Reset();
			Kii.StoreDir = null;
			try { Directory.Delete(strStore, true); } catch (IOException) { }
		}
	}
}
