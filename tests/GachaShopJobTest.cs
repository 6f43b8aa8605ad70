using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using KiiCorp.Cloud.Storage;
using UnityEngine;
using Xunit;
using static HostRun;
using static KiiRun;

/// <summary>Skill and character lotteries, coral and item purchases.</summary>
public class GachaShopJobTest : IDisposable
{
	const int NORMAL_CHARA_GACHA = 1, NORMAL_SKILL_GACHA = 1;   // the screens' lottery IDs
	readonly string m_strStore = Path.Combine(Path.GetTempPath(), "kiitest_" + Guid.NewGuid().ToString("N"));

	public void Dispose()
	{
		Engine.Reset();
		Kii.StoreDir = null;
		try { Directory.Delete(m_strStore, true); } catch (IOException) { }
	}

	[Fact]
	public void SkillLotteryIsBoughtWithMoneyCharaLotteryOffersTheShopAndTheCoralPurchaseGoesUnpaidThenPointsFromGiftsPayForDrawsAndAnItem()
	{
		using (var run = new HostRun())
		{
			run.Run("frames 125\ntap UITitle OK\nframes 5\ntap UITerms Select02\nframes 3\n" +
				"set UIInputUserName m_LabelUserName Taro\ncall UIInputUserName OnClickButton_OK OK\nframes 80");
			string strBasic = Directory.GetFiles(Path.Combine(run.WorkDir, "kii_store"), "user_basic.json", SearchOption.AllDirectories).Single();
			File.WriteAllText(strBasic, Regex.Replace(File.ReadAllText(strBasic), "\"gameMoney\"\\s*:\\s*0", "\"gameMoney\" : 1000"));
			string strUser = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(strBasic), "../../.."));
			long nNow = DateTimeOffset.UtcNow.ToUnixTimeSeconds();	// presents of points, which play gives too few of
			OthersMenuRun.Present(strUser, "p_paid", EGIFT_TYPE.PAID_POINT, 50, nNow - 10, false);
			OthersMenuRun.Present(strUser, "p_free", EGIFT_TYPE.PAID_POINT_FREE, 40, nNow - 10, false);

			string strLog = run.Run("frames 125\ntap UITitle OK\nframes 80\ntap UIInformation Cancel\nframes 50\n" +
				"tap UILogin OK\nframes 80\n" +     // the day's login bonus
				"tap UIMenuTop Category04\nframes 10\ntap UIGachaTop Select03\nframes 30\ntap UISkillGacha Select00\nframes 5\n" +
				"show\ncall UISystemDialog OnClickButton_00 x\nframes 30\nshow\ncall GameParam GetGameMoney\n" +
				"touch 10 10\nframes 2\nrelease\nframes 30\ntap UISkillGacha Cancel\nframes 30\n" +
				"tap UIGachaTop Select01\nframes 30\ntap UICharaGacha OK\nframes 5\nshow\ncall UISystemDialog OnClickButton_00 x\nframes 30\nshow\n" +
				"tap UIShop Select01\nframes 10\ntap UISystemDialogAgeSelect Select02\nframes 30\ntap UIShopBuyCoral Select00\nframes 60\nshow\n" +
				"call UISystemDialog OnClickButton_00 x\nframes 30\ntap UIShopBuyCoral Cancel\nframes 30\ntap UIShop Select02\nframes 30\ntap UIShopBuyItem Select00\nframes 5\nshow\n" +
				"call UISystemDialog OnClickButton_01 x\nframes 10\ntap UIMenuTop Category06\nframes 30\ntap UIOthersTop Select05\nframes 60\ntap UIGiftBox Select01\nframes 100\n" +
				"call UISystemDialog OnClickButton_00 x\nframes 60\ntap UIMenuTop Category04\nframes 10\ntap UIGachaTop Select01\nframes 30\n" +
				"call KiiCorp.Cloud.Storage.GameServer TestSetSeed 2\ntap UICharaGacha OK\nframes 5\ncall UISystemDialog OnClickButton_00 x\nframes 200\n" +
				"touch 10 10\nframes 2\nrelease\nframes 30\nshow\ncall UISystemDialog OnClickButton_00 x\nframes 60\ncall GameParam GetPaidPoint\ncall GameParam GetPaidPointFree\n" +
				"tap UICharaGacha Cancel\nframes 30\ntap UIGachaTop Select02\nframes 30\ntap UISkillGacha Select00\nframes 5\ncall UISystemDialog OnClickButton_00 x\nframes 30\n" +
				"touch 10 10\nframes 2\nrelease\nframes 30\ntap UISkillGacha Cancel\nframes 30\ncall GameParam GetPaidPoint\n" +
				"tap UIMenuTop Category05\nframes 30\ntap UIShop Select02\nframes 30\ntap UIShopBuyItem Select00\nframes 5\ncall UISystemDialog OnClickButton_00 x\nframes 60\nshow\n" +
				"call GameParam GetTotalPaidPoint\ncall GameParam GetBoostItem eEXP_X2");
			string[] astrShow = Shows(strLog);
			Assert.Contains("GACHA_NORMALSKILL_DIALOG 300", astrShow[0]);
			Assert.Contains("ui UISkillGacha [Open]", astrShow[1]);
			Assert.Matches("m_cRate: [1-5]", astrShow[1]);
			Assert.Equal(2, Directory.GetFiles(Path.Combine(run.WorkDir, "kii_store"), "si_*.json", SearchOption.AllDirectories).Length);	// and the rare draw's below
			// the server took the price (300) from the money and handed user_basic back
			Assert.Contains("GameParam.GetGameMoney = 700", strLog);
			Assert.Matches("\"gameMoney\"\\s*:\\s*800,", File.ReadAllText(strBasic));	// and the day's login bonus (100) from the gift box
			// no paid points: the character screen offers the shop, and yes opens it
			Assert.Contains("ui UICharaGacha [Open]", astrShow[2]);
			Assert.Contains("CL_NO_POINT", astrShow[2]);
			Assert.Contains("ui UIShop [Open]", astrShow[3]);
			// the coral pack reaches billing, which takes no payment: the screen says so and no coral is added
			Assert.Contains("CB_OpenPaymentDialogError", strLog);
			Assert.Contains("UI_SHOP_BUY_ERROR", astrShow[4]);
			string strAppUser = File.ReadAllText(Directory.GetFiles(Path.Combine(run.WorkDir, "kii_store", "buckets", "gs_app_user_tbl"), "*.json", SearchOption.AllDirectories).Single());
			Assert.Matches("\"paidPoint\"\\s*:\\s*0,", strAppUser);
			// an item costs paid points, which the player lacks
			Assert.Contains("ui UIShopBuyItem [Open]", astrShow[5]);
			Assert.Contains("m_lbMessage: CL_NO_POINT 10", astrShow[5]);
			// gifts of 50 bought and 40 free points: the character draw (50) takes the free ones first and
			// makes the character the seeded draw gives (3, not owned), then a rare skill draw (30) and an item (10)
			Assert.Contains("m_lbMessage: GACHA_CHARA_GET ランス", astrShow[6]);
			Assert.Contains("\"characterID\" : 3", File.ReadAllText(Path.Combine(strUser, "buckets/us_character_tbl/objects/ch_3.json")));
			Assert.Contains("[ Check Event Timing : eBEBOOT_LOTTERY_GET_CHARA ]", strLog);
			Assert.Matches("GetPaidPoint = 40\n.*\n.*GetPaidPointFree = 0\n", strLog);
			Assert.Contains("GameParam.GetPaidPoint = 10", strLog);
			Assert.Contains("m_lbMessage: UI_SHOP_BUY_END", astrShow[7]);
			Assert.Contains("GameParam.GetTotalPaidPoint = 0", strLog);
			Assert.Contains("GameParam.GetBoostItem = 1", strLog);
			Assert.DoesNotContain("Exception", strLog.Substring(strLog.IndexOf("tap UIMenuTop")));
		}
	}

	[Fact]
	public void CharaLotteryWantsPaidPointsAndHasNothingLeftWhenEveryCharaIsAtTheFinalCapSkillLotteryWantsRoomInTheBox()
	{
		Engine.Reset();
		Engine.ResourcesRoot = ResourcesDir();
		ShopDatabaseManager cShop = ShopDatabaseManager.CreateInstance();
		cShop.Start();
		Assert.True(cShop.LoadRequest());
		new CharaData().Start();
		GameParam.InitParam();
		GameParam.ClearCharacter();
		GameParam.ClearSkillItems();
		GameParam.SetPaidPoint(0);
		GameParam.SetPaidPointFree(0);
		int nShort;

		int nPrice = GameParamChecker.GetLotteryChara(NORMAL_CHARA_GACHA).GetPrice();
		GameParam.SetCharacter(new CharacterUsrd { ID = "ch_1", characterID = 1 });
		GameParam.SetGameMoney(nPrice * 10);
		Assert.Equal(ClientResultDefine.NO_POINT, GameParamChecker.BuyLotteryChara(NORMAL_CHARA_GACHA, out nShort).m_nResultCord);
		Assert.Equal(nPrice, nShort);
		GameParam.SetPaidPointFree(nPrice);
		Assert.Equal(ClientResultDefine.SUCCESS, GameParamChecker.BuyLotteryChara(NORMAL_CHARA_GACHA, out nShort).m_nResultCord);

		// every player character owned: only when all caps are final is there nothing left to draw
		GameParam.SetCharacter(new CharacterUsrd { ID = "ch_2", characterID = 2, levelCap = LimitDefine.FINAL_LEVEL_MAX - 5 });
		GameParam.GetCharacter("ch_1").levelCap = LimitDefine.FINAL_LEVEL_MAX;
		Assert.Equal(2, CharaData.GetPlayerDataMax());
		Assert.Equal(ClientResultDefine.SUCCESS, GameParamChecker.BuyLotteryChara(NORMAL_CHARA_GACHA, out nShort).m_nResultCord);
		GameParam.GetCharacter("ch_2").levelCap = LimitDefine.FINAL_LEVEL_MAX;
		Assert.Equal(ClientResultDefine.ALL_CHARA_LEVEL_MAX, GameParamChecker.BuyLotteryChara(NORMAL_CHARA_GACHA, out nShort).m_nResultCord);

		// a full box of unequipped skill items refuses the draw whatever the purse; an equipped item takes no room
		for (int i = 0; i < LimitDefine.SKILL_ITEM_STORE_MAX; i++)
		{
			GameParam.SetSkillItem(new SkillItemUsrd { ID = "si_" + i, charaID = i == 0 ? "ch_1" : string.Empty });
		}
		Assert.Equal(ClientResultDefine.SUCCESS, GameParamChecker.BuyLotterySkillItem(NORMAL_SKILL_GACHA, out nShort).m_nResultCord);
		GameParam.SetSkillItem(new SkillItemUsrd { ID = "si_x", charaID = string.Empty });
		Assert.Equal(ClientResultDefine.BOX_OVERFLOW, GameParamChecker.BuyLotterySkillItem(NORMAL_SKILL_GACHA, out nShort).m_nResultCord);
		GameParam.ClearCharacter();
		GameParam.ClearSkillItems();
	}

	[Fact]
	public void ACoralPurchaseEndsUnpaidAndOneTheStoreBilledIsNotCreditedByTheServerButKeptForRecovery()
	{
		Engine.Reset();
		Engine.ResourcesRoot = ResourcesDir();
		Kii.StoreDir = m_strStore;
		GameParam.InitParam();
		ShopDatabaseManager cShop = ShopDatabaseManager.CreateInstance();
		cShop.Start();
		Assert.True(cShop.LoadRequest());
		GoogleIAB.AddSku("coral_100", "coral", "coral", 120000000L);
		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdCreateUser("buyer", "pass1", "Taro")));
		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdPurchaseInit()));
		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdPurchaseGetProductData()));
		Assert.Equal("120", StoreManager.GetProductInfo("coral_100").price);
		GameParam.SetPaidPoint(0);   // as the log-in's get_app_user set them
		GameParam.SetPaidPointFree(0);

		// billing's failure event: the cancel is reported and nothing is added or left to recover
		Assert.Equal(EAPI_RESULT.eERR_INVALID_PURCHASE, Run(new KiiCmdPurchasePaidPoint("coral_100")));
		Assert.Equal(0, GameParam.GetTotalPaidPoint());
		Assert.Empty(StoreManager.GetUnfinishedTransactionList());
		// a product the store does not list never reaches billing
		Assert.Equal(EAPI_RESULT.eERR_BAD_REQUEST, Run(new KiiCmdPurchasePaidPoint("coral_999")));

		// billed by the store, but the game server verifies no payment: still nothing added, and the
		// purchase stays unconsumed, so recovery tries it again and is refused the same way
		GoogleIAB.TestSetPurchased("coral_100");
		Assert.Equal(EAPI_RESULT.eERR_INVALID_PURCHASE, Run(new KiiCmdPurchasePaidPoint("coral_100")));
		Assert.Equal(0, GameParam.GetTotalPaidPoint());
		Assert.Equal("coral_100", StoreManager.GetUnfinishedTransactionList().Single().productId);
		Assert.Equal(EAPI_RESULT.eERR_INVALID_PURCHASE, Run(new KiiCmdPurchasePaidPointRecovery()));
		Assert.Single(StoreManager.GetUnfinishedTransactionList());

		bool bConsumed = false;
		StoreManager.ConsumeProduct("coral_100", t => bConsumed = true, null);   // leaves the store as it was
		Engine.RunFrame();
		Assert.True(bConsumed);
		Assert.Empty(StoreManager.GetUnfinishedTransactionList());
	}
}
