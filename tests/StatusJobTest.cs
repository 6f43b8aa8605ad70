using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using Xunit;
using static HostRun;
using static KiiRun;

/// <summary>
/// Choose the character, equip, sell and upgrade skill items and weapon
/// balls from the status screens, with the server command reaching its screen's success branch.
/// </summary>
public class StatusJobTest : IDisposable
{
	const string FIRST_LAUNCH = "frames 125\ntap UITitle OK\nframes 5\ntap UITerms Select02\nframes 3\n"
		+ "set UIInputUserName m_LabelUserName Taro\ncall UIInputUserName OnClickButton_OK OK\nframes 80";
	const string TO_STATUS = "frames 125\ntap UITitle OK\nframes 80\ntap UIInformation Cancel\nframes 50\n"
		+ "tap UILogin OK\nframes 80\n";
	const string YES = "call UISystemDialog OnClickButton_00 x\nframes 60\n", NO = "call UISystemDialog OnClickButton_01 x\nframes 10\n";
	const string DRAW = "tap UISkillGacha Select00\nframes 5\n" + YES + "touch 10 10\nframes 2\nrelease\nframes 30\n";

	readonly string m_strStore = Path.Combine(Path.GetTempPath(), "kiitest_" + Guid.NewGuid().ToString("N"));

	/// <summary>Clicks on these buttons of the UI, a frame apart (a second click in one frame is dropped).</summary>
	static string Taps(string strUI, params string[] astrButton) { return string.Concat(astrButton.Select(b => "tap " + strUI + " " + b + "\nframes 2\n")); }

	/// <summary>
	/// After the first launch: stands for what battles (1200 money, 300 left after three skill draws,
	/// weapon balls of attack 5, 3, 2 and weight 4) and a won character lottery (character 3) leave in
	/// the store; the stand-ins give a new player none of them.
	/// </summary>
	static string Seed(HostRun run)
	{
		string strBasic = Directory.GetFiles(Path.Combine(run.WorkDir, "kii_store"), "user_basic.json", SearchOption.AllDirectories).Single();
		File.WriteAllText(strBasic, Regex.Replace(File.ReadAllText(strBasic), "\"gameMoney\"\\s*:\\s*0", "\"gameMoney\" : 1200"));
		string strUser = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(strBasic)));
		string[] astrObj = { "character_tbl/ch_1:\"characterID\":1", "character_tbl/ch_3:\"characterID\":3", "weapon_ball_tbl/wb_1:\"attack\":5",
			"weapon_ball_tbl/wb_2:\"attack\":3", "weapon_ball_tbl/wb_3:\"weight\":4", "weapon_ball_tbl/wb_4:\"attack\":2" };
		foreach (string[] astr in astrObj.Select(s => s.Split('/', ':')))
		{
			Directory.CreateDirectory(Path.Combine(strUser, "us_" + astr[0], "objects"));
			File.WriteAllText(Path.Combine(strUser, "us_" + astr[0], "objects", astr[1] + ".json"), "{\"_version\":1,\"levelCap\":50,\"mixLimit\":3," + astr[2] + ":" + astr[3] + "}");
		}
		return strUser;
	}

	static string Read(string strUser, string strBucket, string strID)
	{
		string strFile = Path.Combine(strUser, strBucket, "objects", strID + ".json");
		return File.Exists(strFile) ? Regex.Replace(File.ReadAllText(strFile), "\\s", "") : null;
	}

	[Fact]
	public void CharacterIsChangedSkillItemsAndWeaponBallsAreEquippedUpgradedAndSoldAndWhatTheMoneyCantPayIsRefused()
	{
		using (var run = new HostRun())
		{
			run.Run(FIRST_LAUNCH);
			string strUser = Seed(run);
			string strLog = run.Run(TO_STATUS + "call KiiCorp.Cloud.Storage.GameServer TestSetSeed 1\n"	// the draws below
				+ "tap UIMenuTop Category04\nframes 10\ntap UIGachaTop Select03\nframes 30\n" + DRAW + DRAW + DRAW + "tap UISkillGacha Cancel\nframes 30\n"
				+ "tap UIMenuTop Category02\nframes 60\nshow\ntap UICharaChange ButtonHistory\nframes 30\ncall UICharaDetail GetExec\n"
				+ "call UICharaDetail OnClickButton_00 x\nframes 30\ncall UICharaDetail GetExec\n" + Taps("UICharaChange", "CharaSelect01", "Button_OK") + "show\n" + YES
				+ "call GameParam GetCurrentCharacter\n" + Taps("UICharaChange", "Button_OK") + "show\n" + Taps("UICharaChange", "CharaSelect00", "Button_OK") + "show\n" + NO
				+ "tap UICharaChange ButtonSkill\nframes 60\ntap UISkillDetail Panel_Select00\nframes 60\n"
				+ Taps("UISkillEquip", "Button_Skill_Select0000", "Category00", "OK") + "show\n" + YES
				+ "tap UISkillDetail ButtonStrength\nframes 60\n" + Taps("UISkillUpgrade", "Button_Skill_Select00", "Button_Skill_Select01", "m_cOKButton") + "show\n" + YES + YES
				+ "tap UISkillUpgrade Cancel\nframes 60\ntap UISkillDetail ButtonSell\nframes 60\n" + Taps("UISkillSell", "Button_Skill_Select0000", "OK") + "show\n" + YES + YES
				+ "call GameParam GetGameMoney\ntap UISkillSell Cancel\nframes 60\ntap UISkillDetail Cancel\nframes 60\n"
				+ "tap UICharaChange ButtonWeapon\nframes 60\ntap UIWeaponDetail WeaponSlot_Select00\nframes 60\n"
				+ Taps("UIWeaponEquip", "WeaponSelect0000", "Category00", "WeaponSelect0001", "Category01", "WeaponSelect0002", "Category02", "WeaponSelect0003", "Category03", "OK")
				+ "show\n" + NO + Taps("UIWeaponEquip", "Category03", "Category02", "Category01", "OK") + YES
				+ "tap UIWeaponDetail ButtonStrength\nframes 60\n" + Taps("UIWeaponUpgrade", "WeaponSelect00", "WeaponSelect01", "m_cOKButton") + YES + "show\n" + NO
				+ "tap UIWeaponUpgrade Cancel\nframes 60\ntap UIWeaponDetail ButtonSell\nframes 60\n" + Taps("UIWeaponSell", "WeaponSelect02", "OK") + "show\n" + YES + YES
				+ "tap UIWeaponSell Cancel\nframes 60\ntap UIWeaponDetail ButtonStrength\nframes 60\n"
				+ Taps("UIWeaponUpgrade", "WeaponSelect00", "WeaponSelect01", "m_cOKButton") + YES + YES + "call GameParam GetGameMoney\ncall GameParam IsUnlockActiveSkill 1\n"
				+ "tap UIWeaponUpgrade Cancel\nframes 60\ntap UIWeaponDetail Cancel\nframes 60\nshow");
			string[] astrShow = Shows(strLog);
			Assert.DoesNotContain("Exception", strLog.Substring(strLog.IndexOf("tap UIMenuTop Category02")));
			// the owned characters, the selected one shown; the change reaches the screen's success
			// branch: clicks unlocked, the decided one not offered again, another one is
			Assert.Contains("m_LabelName: ソード", astrShow[0]);
			Assert.Equal(2, Regex.Matches(astrShow[0], "LvLabel: LV1").Count);
			Assert.Matches("GetExec = True\n(> .*\n)+.*GetExec = False", strLog);	// the history opens and closes
			Assert.Contains("m_lbMessage: STATUS_CHARA_CHANGE ランス", astrShow[1]);
			Assert.Contains("GameParam.GetCurrentCharacter = ch_3", strLog);
			Assert.Contains("\"selectCharacterID\":\"ch_3\"", Read(strUser, "us_user_basic_tbl", "user_basic"));
			Assert.DoesNotContain("dialog", astrShow[2]);
			Assert.Contains("m_lbMessage: STATUS_CHARA_CHANGE ソード", astrShow[3]);
			// three skill items drawn: one put on board 1 for the board's price, two mixed, the result sold by its rarity
			Assert.Contains("m_lbMessage: SKILL_DIALOG_RELEASE1 100", astrShow[4]);
			Assert.Contains("m_lbMessage: SKILL_DIALOG_GOUSEI_1 100", astrShow[5]);
			Assert.Contains("m_lbMessage: SKILL_DIALOG_BUY1 50", astrShow[6]);
			Assert.Contains("GameParam.GetGameMoney = 150", strLog);
			Assert.Matches("\"equipSkillItemIDs\":\\[\\[\"si_", Read(strUser, "us_character_tbl", "ch_1"));
			Assert.Single(Directory.GetFiles(Path.Combine(strUser, "us_skill_item_tbl", "objects")));
			// four weapon balls cost more than the money: the screen's own check refuses; one is put on
			Assert.Contains("m_cPrice: 400", astrShow[7]);
			Assert.Contains("m_lbMessage: CL_NO_GAMEMONEY TAG_MONEY 250", astrShow[7]);
			// the upgrade wants 100 with 50 left: refused; a ball sold for its price pays for it
			Assert.Contains("m_lbMessage: CL_NO_GAMEMONEY TAG_MONEY 50", astrShow[8]);
			Assert.Contains("m_lbMessage: WEAPON_DIALOG_BUY_2 50", astrShow[9]);
			Assert.Contains("GameParam.GetGameMoney = 0", strLog);
			Assert.Contains("\"equipWeaponBallIDs\":[\"wb_1\"", Read(strUser, "us_character_tbl", "ch_3"));	// back on the status top, the selected one
			Assert.Contains("GameParam.IsUnlockActiveSkill = True", strLog);	// its attack opens the weapon's active skill
			Assert.Contains("m_LabelSkill2: ACTIVE_SKILL_", astrShow[10]);	// which the status top names
			Assert.Matches("\"attack\":5,.*\"mixCount\":1", Read(strUser, "us_weapon_ball_tbl", "wb_2"));	// 3 + 2
			Assert.Null(Read(strUser, "us_weapon_ball_tbl", "wb_4"));
		}
	}

	[Fact]
	public void TheSellButtonStaysLockedWhileTheSkillSaleSuccessDialogIsOpen()
	{
		using (var run = new HostRun())
		{
			run.Run(FIRST_LAUNCH);
			Seed(run);
			string strLog = run.Run(TO_STATUS + "call KiiCorp.Cloud.Storage.GameServer TestSetSeed 1\n"
				+ "tap UIMenuTop Category04\nframes 10\ntap UIGachaTop Select03\nframes 30\n" + DRAW + "tap UISkillGacha Cancel\nframes 30\n"
				+ "tap UIMenuTop Category02\nframes 60\ntap UICharaChange ButtonSkill\nframes 60\ntap UISkillDetail ButtonSell\nframes 60\n"
				+ Taps("UISkillSell", "Button_Skill_Select0000", "OK") + YES + Taps("UISkillSell", "OK") + YES + "show\n");
			// the OK behind the success dialog is refused, so no second sale is offered once it closes
			Assert.DoesNotContain("dialog", Shows(strLog)[0]);
		}
	}

	public void Dispose()
	{
		Engine.Reset();
		Kii.StoreDir = null;
		CharaData.s_cInstance = null;
		WeaponManager.s_cInstance = null;
		LotteryManager.s_cInstance = null;
		GameParam.ClearCharacter();
		GameParam.ClearSkillItems();
		GameParam.ClearWeaponBall();
		GameParamUtil.InitEntity();
		try { Directory.Delete(m_strStore, true); } catch (IOException) { }
	}

	/// <summary>Master data, and a logged-in player whose store holds this money and these objects, loaded as the log-in does.</summary>
	void Setup(int nMoney, params KiiUsrd[] acObj)
	{
		Engine.Reset();
		Engine.ResourcesRoot = ResourcesDir();
		Kii.StoreDir = m_strStore;
		GameParam.InitParam();
		Engine.CreateBootObject("CharaManager", typeof(CharaManager));
		new CharaData().Start();
		new WeaponManager().Start();
		LotteryManager.CreateInstance();
		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdCreateUser("status", "pass1", "Taro")));
		foreach (KiiUsrd cUsrd in acObj.Append(new UserBasicUsrd { ID = KiiDefine.OI_USER_BASIC, gameMoney = nMoney }))
		{
			string strBucket = cUsrd is SkillItemUsrd ? KiiDefine.BN_US_SKILL_ITEM : cUsrd is WeaponBallUsrd ? KiiDefine.BN_US_WEAPON_BALL
				: cUsrd is CharacterUsrd ? KiiDefine.BN_US_CHARACTER : KiiDefine.BN_US_USER_BASIC;
			KiiObject cObj = KiiUser.CurrentUser.Bucket(strBucket).NewKiiObject(cUsrd.ID);
			KiiObjectMapper.ToKiiObject(cObj, cUsrd);
			cObj.Save((o, e) => { });
		}
		Engine.RunFrame();
		foreach (KiiCmdBase cLoad in new KiiCmdBase[] { new KiiCmdLoadUserBasicData(), new KiiCmdLoadCharacterData(), new KiiCmdLoadSkillItemData(), new KiiCmdLoadWeaponBallData() })
		{
			Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(cLoad));
		}
		GameParamUtil.RefreshEntityList();
	}

	static SkillItemUsrd Item(string strID, int nRare, string strChara = "", int nMix = 0)
	{
		return new SkillItemUsrd { ID = strID, rare = nRare, attack = nRare, mixCount = nMix, charaID = strChara };
	}

	static WeaponBallUsrd Ball(string strID, int nAttack, int nWeight, int nAttr = 0, int nMix = 0)
	{
		return new WeaponBallUsrd { ID = strID, attack = nAttack, weight = nWeight, attr = nAttr, attrPower = nAttr, mixCount = nMix, mixLimit = 1 };
	}

	[Fact]
	public void EquipKeepsToTheSlotsOneElementBallAndTheOwnersItemsAndChargesEachChangedSlot()
	{
		var cChara1 = new CharacterUsrd { ID = "ch_1", characterID = 1 };
		cChara1.equipSkillItemIDs[0][1] = "si_old";
		Setup(150, cChara1, new CharacterUsrd { ID = "ch_3", characterID = 3 }, Item("si_a", 1), Item("si_b", 1, "ch_3"), Item("si_old", 1, "ch_1"),
			Item("si_c", 1), Ball("wb_fire", 0, 0, (int)CharaAttribute.ECharaAttribute.eATTR_FIRE), Ball("wb_water", 0, 0, (int)CharaAttribute.ECharaAttribute.eATTR_WATER));
		CharaEntity cChara = GameParamUtil.GetCharaEntity(GameParam.GetCharacter("ch_1"));

		SkillItemEntity cItem = GameParamUtil.SearchUISkillItemEntity("si_a");
		Assert.False(cChara.m_cUISkillSet.SetSkillBord(0, LimitDefine.EQUIP_SKILL_ITEM_SET_MAX, cItem));	// five slots a board
		Assert.False(cChara.m_cUISkillSet.SetSkillBord(LimitDefine.EQUIP_SKILL_ITEM_TABLE_MAX, 0, cItem));
		Assert.True(cChara.m_cUISkillSet.SetSkillBord(0, 0, cItem));
		Assert.True(cChara.m_cUIWeaponSet.SetSkillBord(0, GameParamUtil.SearchUIWeaponBallEntity("wb_fire")));
		Assert.False(cChara.m_cUIWeaponSet.SetSkillBord(1, GameParamUtil.SearchUIWeaponBallEntity("wb_water")));	// one element ball
		Assert.True(cChara.m_cUIWeaponSet.SetSkillBord(0, GameParamUtil.SearchUIWeaponBallEntity("wb_water")));	// in its place

		// another character's item is refused; the board's price (100) is charged per changed slot
		// that gets an item, and the item taken out of a changed slot is deleted
		Assert.Equal(EAPI_RESULT.eERR_BAD_REQUEST, Run(new KiiCmdEquipSkillItem("ch_1", new[] { "si_b", "si_old", "", "", "" }, 0)));
		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdEquipSkillItem("ch_1", new[] { "si_a", "", "", "", "" }, 0)));
		Assert.Equal(50, GameParam.GetGameMoney());
		Assert.Equal("ch_1", GameParam.GetSkillItem("si_a").charaID);
		Assert.Null(GameParam.GetSkillItem("si_old"));
		// one more slot at 100 with 50: the command refuses too
		Assert.Equal(EAPI_RESULT.eERR_BAD_REQUEST, Run(new KiiCmdEquipSkillItem("ch_1", new[] { "si_a", "si_c", "", "", "" }, 0)));
		Assert.Equal(50, GameParam.GetGameMoney());
	}

	[Fact]
	public void SalesPayByRarityAndMixCountAndUpgradesAreRefusedWhenTheMoneyFallsShort()
	{
		Setup(199, new CharacterUsrd { ID = "ch_1", characterID = 1 }, Item("si_1", 1), Item("si_2", 2), Item("si_3", 3), Item("si_mixed", 1, "", 1),
			Ball("wb_a", 5, 0), Ball("wb_b", 3, 0), Ball("wb_w", 0, 4), Ball("wb_full", 5, 0, 0, 1));
		Func<string, SkillItemEntity> Skill = GameParamUtil.SearchSkillItemEntity;
		Func<string, WeaponBallEntity> Weapon = GameParamUtil.SearchWeaponBallEntity;

		Assert.Equal(new[] { 50, 100, 150 }, new[] { "si_1", "si_2", "si_3" }.Select(s => GameParamUtil.GetSellSkillItem(Skill(s))));
		Assert.Equal(new[] { 50, 100 }, new[] { "wb_a", "wb_full" }.Select(s => GameParamUtil.GetSellWeaponBall(Weapon(s))));

		// a skill mix costs by the base's rarity (200 for rare 2, with 199); one mix per item
		Assert.Equal(ClientResultDefine.NO_GAMEMONEY, GameParamChecker.EnhanceSkillItem(Skill("si_2"), Skill("si_1")).m_nResultCord);
		Assert.Equal(ClientResultDefine.MIX_OVERFLOW, GameParamChecker.EnhanceSkillItem(Skill("si_mixed"), Skill("si_1")).m_nResultCord);
		// a ball mixes only with its own kind, up to its limit, for 100 at mix count 0
		Assert.Equal(ClientResultDefine.MIX_NO_TYPE, GameParamChecker.EnhanceWeaponBall(Weapon("wb_a"), Weapon("wb_w")).m_nResultCord);
		Assert.Equal(ClientResultDefine.MIX_OVERFLOW, GameParamChecker.EnhanceWeaponBall(Weapon("wb_full"), Weapon("wb_a")).m_nResultCord);
		GameParam.SetGameMoney(99);
		Assert.Equal(ClientResultDefine.NO_GAMEMONEY, GameParamChecker.EnhanceWeaponBall(Weapon("wb_a"), Weapon("wb_b")).m_nResultCord);
		Assert.Equal(EAPI_RESULT.eERR_BAD_REQUEST, Run(new KiiCmdEnhanceWeaponBall("wb_a", "wb_b")));

		// a sale credits the sum of its prices and deletes what it sold; an ID twice is refused
		Assert.Equal(EAPI_RESULT.eERR_BAD_REQUEST, Run(new KiiCmdSellSkillItem(new[] { "si_3", "si_3" })));
		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdSellSkillItem(new[] { "si_3", "si_mixed" })));
		Assert.Equal(99 + 150 + 50, GameParam.GetGameMoney());
		Assert.Null(GameParam.GetSkillItem("si_mixed"));
	}
}
