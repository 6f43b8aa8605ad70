/*
 * Exercises the sushi stall in two ways. The first test drives the whole game through HostRun
 * scripts: one run creates a user, the saved store JSON is edited to seed the state, and a second
 * run works the stall menu while its shown labels and saved files are checked. The other tests
 * work in-process: they call GameParam and the Kii command classes directly on state prepared by
 * Setup, and reset the engine afterwards.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static HostRun;

/// <summary>
/// The stall menu (world menu 3, open once event param 2 is set) buys and
/// chooses stall types, paints and weapons, upgrades weapons and life; the battle's stall life
/// follows the life level.
/// </summary>
public class SushiStallJobTest
{
	/// <summary>
	/// Searches every folder under the run's kii_store for the name; Single throws on zero or
	/// several matches, so a missing or duplicated save file fails the test here.
	/// </summary>
	static string StoreFile(HostRun run, string strName)
	{
		return Directory.GetFiles(Path.Combine(run.WorkDir, "kii_store"), strName, SearchOption.AllDirectories).Single();
	}

	static void Edit(HostRun run, string strName, string strField, string strFrom, string strTo)
	{
		string strFile = StoreFile(run, strName);
		// The capture keeps the quoted field, the colon and an optional opening bracket, so for an
		// array only the first element changes: "unlockStallWeapon": [4 becomes [12. The \b stops
		// 0 from matching the start of 05. When nothing matches, the file is rewritten unchanged
		// and the edit is silently lost. strField and strFrom go into the pattern unescaped.
		File.WriteAllText(strFile, Regex.Replace(File.ReadAllText(strFile), "(\"" + strField + "\"\\s*:\\s*\\[?\\s*)" + strFrom + "\\b", "${1}" + strTo));
	}

	/// <summary>
	/// Waits for the dialog, presses its OnClickButton_02, then waits for it to close; appended
	/// after each step that raises the system dialog.
	/// </summary>
	const string YES = "frames 10\ncall UISystemDialog OnClickButton_02 x\nframes 30\n";

	[Fact]
	public void TheStallIsBoughtChosenAndUpgradedFromTheWorldMenuUntilTheMoneyRunsOut()
	{
		using (var run = new HostRun())
		{
			// A first session that only creates the user named Taro, so the save files exist for
			// Edit to change.
			run.Run("frames 125\ntap UITitle OK\nframes 5\ntap UITerms Select02\nframes 3\n" +
				"set UIInputUserName m_LabelUserName Taro\ncall UIInputUserName OnClickButton_OK OK\nframes 80");
			// stands for the play before: money earned, planet 1 cleared, the laser (weapon 3) unlocked (no event unlocks a weapon)
			Edit(run, "user_basic.json", "gameMoney", "0", "2400");
			Edit(run, "quest_progress.json", "planetClearFlag", "0", "2");
			// As bit flags, 4 is bit 2 alone and 12 adds bit 3, matching weapon 3.
			Edit(run, "stall_custom.json", "unlockStallWeapon", "4", "12");

			// Each "show" writes one UI snapshot to the log; the four snapshots come in script
			// order: pay dialog, gatling level-up, first life upgrade, refused second upgrade.
			string strLog = run.Run("frames 125\ntap UITitle OK\nframes 80\ntap UIInformation Cancel\nframes 50\ntap UILogin OK\nframes 100\n" +	// the day's login bonus
				string.Concat(Enumerable.Repeat("tap UIBustupEventWindow Tap\nframes 60\n", 8)) +	// world-start events 2 to 4: param 2, stall type 2
				"call GameParam GetEventParam 2\ncall GameParam GetStallTypeUnlock 2\n" +
				"tap UIMenuTop Category03\nframes 30\n" +
				"tap UISushiStallTop Select01\nframes 10\ntap UISushiStallChange Select01\nframes 2\ntap UISushiStallChange OK\nframes 10\nshow\n" + YES +
				"tap UISushiStallChange Back\nframes 10\ntap UISushiStallTop Select04\nframes 10\n" +
				"tap UISushiStallColor Select01\nframes 2\ntap UISushiStallColor OK\n" + YES + "tap UISushiStallColor Back\nframes 10\n" +
				"tap UISushiStallTop Select02\nframes 10\ntap UISushiStallWeapon Select01\nframes 2\ntap UISushiStallWeapon OK\n" + YES +
				"tap UISushiStallWeapon Select00\nframes 2\ntap UISushiStallWeapon Button_Lv\n" + YES + "show\n" +
				"tap UISushiStallWeapon Back\nframes 10\ntap UISushiStallTop Select03\nframes 10\n" +
				"tap UISushiStallWeapon Select01\nframes 2\ntap UISushiStallWeapon OK\nframes 30\ntap UISushiStallWeapon Back\nframes 10\n" +
				"tap UISushiStallTop Select05\n" + YES + "show\ntap UISushiStallTop Select05\n" + YES + "show\ncall GameParam GetGameMoney");
			string[] astrShow = Shows(strLog);
			Assert.Contains("GameParam.GetEventParam = 1", strLog);
			Assert.Contains("GameParam.GetStallTypeUnlock = True", strLog);
			// an unowned type is bought through the pay dialog
			Assert.Contains("ui UISushiStallChange [Open]", astrShow[0]);
			// The first show comes before YES, so the pay dialog is still open and its message can
			// be read.
			Assert.Contains("m_lbMessage: SUSHISTALL_PAYDIALOG_COMMENT 大屋台 1000", astrShow[0]);
			// the gatling gun went from level 1 to 2
			Assert.Contains("m_cLabelName: ガトリング砲\n    m_cLabelMoney: 300\n    m_cLabelLv: 2", astrShow[1]);
			Assert.Contains("m_cLabelSushiStall: 大屋台\n    m_cLabelWeapon1: レーザー\n    m_cLabelWeapon2: レーザー\n    m_cLabelColor: 青\n    m_cLabelLife: 6500", astrShow[2]);
			// 2400 - 1000 - 300 - 500 - 200 - 400 leaves nothing for the next life level (600)
			Assert.Contains("m_lbMessage: CL_NO_GAMEMONEY TAG_MONEY 600", astrShow[3]);
			Assert.Contains("m_cLabelLife: 6500", astrShow[3]);
			Assert.Contains("GameParam.GetGameMoney = 0", strLog);
			// Only the log from the menu opening onward is checked for exceptions.
			Assert.DoesNotContain("Exception", strLog.Substring(strLog.IndexOf("tap UIMenuTop Category03")));

			Assert.Matches("\"gameMoney\"\\s*:\\s*0,", File.ReadAllText(StoreFile(run, "user_basic.json")));
			// Whitespace is stripped so the following Contains can match the fields in exactly
			// this order.
			string strStatus = Regex.Replace(File.ReadAllText(StoreFile(run, "stall_status.json")), "\\s", "");
			Assert.Contains("\"stallType\":2,\"stallPaint\":1,\"plusLife\":1,\"stallWeapon\":[\"sw_3\",\"sw_3\"]", strStatus);
			// 6 is bits 1 and 2: stall types 1 and 2 owned. Likewise, paint flags 3 are bits 0 and
			// 1.
			Assert.Matches("\"stallTypeFlags\"\\s*:\\s*\\[\\s*6,", File.ReadAllText(StoreFile(run, "stall_custom.json")));
			Assert.Matches("\"stallPaintFlags\"\\s*:\\s*\\[\\s*3,", File.ReadAllText(StoreFile(run, "stall_custom.json")));
			Assert.Matches("\"plusDamage\"\\s*:\\s*1,", File.ReadAllText(StoreFile(run, "sw_2.json")));
			Assert.Matches("\"plusDamage\"\\s*:\\s*0,", File.ReadAllText(StoreFile(run, "sw_3.json")));
		}
	}

	/// <summary>The operation a stall command would send, or the refusal it answers with.</summary>
	static string Op(KiiCmdOpExec cCmd)
	{
		// Reflection writes the method's out argument back into this array slot.
		object[] aArg = { null };
		var eResult = (EAPI_RESULT)typeof(KiiCmdOpExec).GetMethod("CreateSendDto", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cCmd, aArg);
		// Returns the operation name only when the send DTO was built; otherwise returns the
		// result's enum name.
		return eResult == EAPI_RESULT.eSUCCESS_RANGE_MIN ? ((KiiServerCodeDto.Send_ReqOperation)aArg[0]).opName : eResult.ToString();
	}

	/// <summary>
	/// Gives every in-process test the same start: stall DB loaded, stall type 1 and paint 0 owned,
	/// and only weapon sw_2 held.
	/// </summary>
	static void Setup()
	{
		Engine.Reset();
		Engine.ResourcesRoot = ResourcesDir();
		Assert.True(SushiStallDBManager.CreateInstance().LoadData());
		GameParam.InitParam();
		GameParam.SetStallStatusUsrd(new StallStatusUsrd());
		var cCustom = new StallCustomUsrd();
		GameParam.SetStallCustomUsrd(cCustom);
		GameParam.ClearStallWeapon();
		BitFlagUtil.Set(cCustom.stallTypeFlags, 1, true);
		BitFlagUtil.Set(cCustom.stallPaintFlags, 0, true);
		GameParam.SetStallWeapon(new StallWeaponUsrd { ID = "sw_2", stallWeaponID = 2 });
	}

	[Fact]
	public void APurchaseTheMoneyCannotPayIsRefusedAndOnlyOwnedPartsCanBeChosen()
	{
		Setup();
		const string REFUSED = "eERR_BAD_REQUEST";
		// prices: type 2 1000, paint 1 300, laser 500, gatling level 2 200, life level 1 400
		foreach (var (cCmd, nPrice, strOp) in new (KiiCmdOpExec, int, string)[] {
			(new KiiCmdBuyStallType(2), 1000, "buy_stall_type"), (new KiiCmdBuyStallPaint(1), 300, "buy_stall_paint"),
			(new KiiCmdBuyStallWeapon(3, 1), 500, "buy_stall_weapon"), (new KiiCmdEnhanceStallWeapon(2), 200, "enhance_stall_weapon"),
			(new KiiCmdEnhanceStall(), 400, "enhance_stall") })
		{
			// One below the price must be refused and the exact price accepted, which pins the
			// money check at its boundary.
			GameParam.SetGameMoney(nPrice - 1);
			Assert.Equal(REFUSED, Op(cCmd));
			GameParam.SetGameMoney(nPrice);
			Assert.Equal(strOp, Op(cCmd));
		}
		Assert.Equal(REFUSED, Op(new KiiCmdEnhanceStallWeapon(3)));		// the laser is not owned yet

		Assert.Equal("change_stall_customize", Op(new KiiCmdChangeStallCustomize(1, 0, "sw_2", "sw_2")));
		// Each refused call changes one owned choice to an unowned one: type 2, paint 1, or weapon
		// sw_3.
		Assert.Equal(REFUSED, Op(new KiiCmdChangeStallCustomize(2, 0, "sw_2", "sw_2")));
		Assert.Equal(REFUSED, Op(new KiiCmdChangeStallCustomize(1, 1, "sw_2", "sw_2")));
		Assert.Equal(REFUSED, Op(new KiiCmdChangeStallCustomize(1, 0, "sw_2", "sw_3")));
		Engine.Reset();
	}

	[Fact]
	public void TheBattlesStallLifeFollowsTheLifeLevelUpToTwenty()
	{
		Setup();
		// Life is 6000 plus 500 per level: level 1 gives 6500, level 20 gives 6000 + 20 × 500 =
		// 16000.
		foreach (var (nLevel, nLife) in new[] { (0, 6000), (1, 6500), (20, 16000) })
		{
			GameParam.GetStallStatusUsrd().plusLife = nLevel;
			// StartAction recomputes both the maximum and the current life from plusLife, so it
			// must follow each level change.
			GameParam.StartAction();
			Assert.Equal(nLife, GameParam.GetSushiStallLifeMax());
			Assert.Equal(nLife, GameParam.GetSushiStallLife());
		}
		GameParam.SetGameMoney(999999);
		Assert.Equal("eERR_BAD_REQUEST", Op(new KiiCmdEnhanceStall()));		// level 20 is the cap
		Engine.Reset();
	}

	[Fact]
	public void FoodEatenUpLeavesTheStallAndANewKindTakesTheFreedSlot()
	{
		// Starts from a fresh stall food list so slot positions are known.
		GameParam.InitSushiStall();
		GameParam.AddSushiStallFoodNum(1);
		GameParam.AddSushiStallFoodNum(2);
		GameParam.SubSushiStallFood(0);		// food 1 eaten up: food 2 moves to the first slot
		GameParam.AddSushiStallFoodNum(3);
		Assert.Equal(2, GameParam.GetSushiStallFood(0).m_nID);
		Assert.Equal(3, GameParam.GetSushiStallFood(1).m_nID);
	}
}
