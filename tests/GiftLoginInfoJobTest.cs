using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using KiiCorp.Cloud.Storage;
using LitJson;
using UnityEngine;
using Xunit;
using static KiiRun;

/// <summary>
/// The login bonus of a new day, the gift box, the notices.
/// Presents are put into the player's store folder before the run, in PresentBoxUsrd's shape.
/// </summary>
public class GiftLoginInfoJobTest
{
	[Fact]
	public void TheGiftBoxOpensOnePresentThenAllAndTheirGoodsReachThePlayer()
	{
		using (var run = new HostRun())
		{
			string strUser = OthersMenuRun.NewAccount(run);
			long nNow = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			OthersMenuRun.Present(strUser, "p_money", EGIFT_TYPE.GAME_MONEY, 500, nNow - 100, true);
			OthersMenuRun.Present(strUser, "p_boost", EGIFT_TYPE.BOOST_EXPERIENCE_TWO, 3, nNow - 50, false);
			OthersMenuRun.Present(strUser, "p_coral", EGIFT_TYPE.PAID_POINT_FREE, 5, nNow - 10, false);
			OthersMenuRun.Present(strUser, "p_old", EGIFT_TYPE.GAME_MONEY, 999, nNow - 8 * 86400, true);
			string[] astrShow = OthersMenuRun.Shows(run.Run(OthersMenuRun.TO_OTHERS + "tap UIOthersTop Select05\nframes 60\nshow\n"
				+ "tap UIGiftBox Icon00001\nframes 30\nshow\ncall UISystemDialog OnClickButton_00 x\nframes 60\nshow\n"
				+ "tap UIGiftBox Select01\nframes 100\nshow\ncall UISystemDialog OnClickButton_00 x\nframes 60\nshow\n"
				+ "call GameParam GetGameMoney\ncall GameParam GetBoostItem eEXP_X2\ncall GameParam GetTotalPaidPoint"));
			// newest first, the day's login bonus (its first day's 100 money) on top; the expired one was deleted at log-in
			Assert.Single(Regex.Matches(astrShow[0], "m_cMoneyLabel: GIFTBOX_INDEX_MONEY NAME_MONEY 100\n    m_cTimeLabel: GIFTBOX_TIME_LIMIT_TIME"));
			Assert.Matches("m_cInfoLabel: gift p_coral(.|\n)*m_cInfoLabel: gift p_boost(.|\n)*m_cInfoLabel: gift p_money", astrShow[0]);
			Assert.DoesNotContain("p_old", astrShow[0]);
			Assert.Contains("GIFTBOX_RECEIPT_COMPLETE_MESSAGE", astrShow[1]);
			Assert.DoesNotContain("p_coral", astrShow[2]);
			Assert.Contains("gift p_money", astrShow[2]);
			Assert.Contains("GIFTBOX_RECEIPTALL_COMPLETE", astrShow[3]);
			Assert.DoesNotContain("UIGiftBoxPanel", astrShow[4]);
			Assert.Contains("GameParam.GetGameMoney = 700", astrShow[4]);
			Assert.Contains("GameParam.GetBoostItem = 3", astrShow[4]);
			Assert.Contains("GameParam.GetTotalPaidPoint = 5", astrShow[4]);
			Assert.Equal(new[] { 1, 1, 1, 10 }, new[] { "p_money", "p_boost", "p_coral", "p_old" }	// USER_OPEN, TIME_OVER
				.Select(s => (int)OthersMenuRun.Read(strUser, "us_user_presentbox_tbl", s)["deleteReason"]));
		}
	}

	[Fact]
	public void AGiftBoxOfMoreThanTwoHundredPresentsOpensWithTheFirstTwoHundred()
	{
		using (var run = new HostRun())
		{
			string strUser = OthersMenuRun.NewAccount(run);
			long nNow = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			for (int i = 0; i < 201; i++)
			{
				OthersMenuRun.Present(strUser, "p" + i.ToString("000"), EGIFT_TYPE.GAME_MONEY, 10, nNow - 1000 + i, false);
			}
			string strLog = run.Run(OthersMenuRun.TO_OTHERS + "tap UIOthersTop Select05\nframes 60\nshow");
			// more presents without a limit than panels: the 200 panels are filled
			Assert.DoesNotContain("Exception", strLog);
			string strShow = OthersMenuRun.Shows(strLog)[0];
			Assert.Contains("ui UIGiftBox [Open]", strShow);
			Assert.Equal(200, Regex.Matches(strShow, "m_cInfoLabel: gift ").Count);
		}
	}

	[Fact]
	public void ALaunchOnANewDayGivesTheLoginBonusWhoseDayFollowsTheCountTheSameDayNoneAndTheMapOffersItWhenTheDayPasses()
	{
		using (var run = new HostRun())
		{
			string strUser = OthersMenuRun.NewAccount(run);
			string strAppUser = Path.Combine(run.WorkDir, "kii_store/buckets/gs_app_user_tbl/objects", Path.GetFileName(strUser) + ".json");
			long nToday = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 9 * 3600) / 86400;
			File.WriteAllText(strAppUser, Regex.Replace(Regex.Replace(File.ReadAllText(strAppUser),
				"\"loginDays\"\\s*:\\s*0", "\"loginDays\" : 1"), "\"lastLoginDay\"\\s*:\\s*0", "\"lastLoginDay\" : " + (nToday - 1)));
			string[] astrShow = OthersMenuRun.Shows(run.Run(OthersMenuRun.LAUNCH + "show\ncall GameParam GetLoginBonusCount\ntap UILogin OK\nframes 150\nshow\ncall GameParam GetPresentBoxListNum\ncall GameParam GetLocalReviewNum"));
			Assert.StartsWith("scene: SceneUpdate (LOGIN_BONUS)", astrShow[0]);
			// the second day's gift of login_bonus_db: one experience booster, then in the gift box
			Assert.Contains("m_cInfo: LOGINBONUS_GET2 NAME_BOOST_ITEM_EXP_X2 1", astrShow[0]);
			Assert.Contains("GameParam.GetLoginBonusCount = 2", astrShow[0]);
			Assert.StartsWith("scene: SceneWorld (eSELECT_WORLD)", astrShow[1]);
			Assert.DoesNotContain("GIFTBOX_DIALOG6", astrShow[1]);
			Assert.Contains("GameParam.GetPresentBoxListNum = 1", astrShow[1]);
			Assert.Contains("GameParam.GetLocalReviewNum = 0", astrShow[1]);	// no world clear: no review asked, none counted

			// the same day: none, and no dialog; then the server clock a day on, and back to the map
			astrShow = OthersMenuRun.Shows(run.Run(OthersMenuRun.LAUNCH + "show\ncall GameParam GetLoginBonusCount\ncall GameParam SetServerTime "
				+ (DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 86400) + "\ntap UIMenuTop Category06\nframes 30\ntap UIMenuTop Category01\nframes 30\nshow\n"
				+ "call GameParam IsNextDay\ncall UISystemDialog OnClickButton_00 x\nframes 100\nshow\ncall GameParam IsNextDay"));
			Assert.StartsWith("scene: SceneWorld (eSELECT_WORLD)", astrShow[0]);
			Assert.DoesNotContain("GIFTBOX_DIALOG6", astrShow[0]);
			Assert.Contains("GameParam.GetLoginBonusCount = 0", astrShow[0]);
			// the dialog's OK goes through the login bonus, which sets the login date, and back to the map
			Assert.Contains("m_lbMessage: GIFTBOX_DIALOG6", astrShow[1]);
			Assert.Contains("GameParam.IsNextDay = True", astrShow[1]);
			Assert.Contains("StartNewScene: [SceneUpdate]", astrShow[1]);
			Assert.StartsWith("scene: SceneWorld (eSELECT_WORLD)", astrShow[2]);
			Assert.DoesNotContain("GIFTBOX_DIALOG6", astrShow[2]);
			Assert.Contains("GameParam.IsNextDay = False", astrShow[2]);
		}
	}

	[Fact]
	public void TheDayPassesAtTheTurnOfAMonth()
	{
		GameParam.SetLoginDate(new DateTime(2030, 1, 31, 3, 0, 0, DateTimeKind.Utc));	// noon of the 31st in Japan
		GameParam.SetServerTime(new DateTimeOffset(2030, 1, 31, 15, 0, 0, TimeSpan.Zero).ToUnixTimeSeconds());	// midnight of 1 February
		try
		{
			Assert.True(GameParam.IsNextDay());
		}
		finally
		{
			GameParam.SetServerTime(DateTimeOffset.UtcNow.ToUnixTimeSeconds());
		}
	}

	[Fact]
	public void TheNoticesTheServerHoldsAreShownInTheirOrder()
	{
		using (var run = new HostRun())
		{
			OthersMenuRun.NewAccount(run);
			string strDir = Path.Combine(run.WorkDir, "kii_store/buckets/gs_information_tbl/objects");
			Directory.CreateDirectory(strDir);
			File.WriteAllText(Path.Combine(strDir, "a.json"), "{\"order\":2,\"startTimestamp\":1790000000,\"title\":\"Later\",\"content\":\"Two\"}");
			File.WriteAllText(Path.Combine(strDir, "b.json"), "{\"order\":1,\"startTimestamp\":1790000000,\"title\":\"Sooner\",\"content\":\"One\"}");
			string[] astrShow = OthersMenuRun.Shows(run.Run("frames 125\ntap UITitle OK\nframes 80\nshow"));
			Assert.Matches("m_InfomationLabel: .*Sooner /  / One.*Later /  / Two", astrShow[0]);
		}
	}

	[Fact]
	public void TheLoginBonusOfADayIsItsEntryOrTheMonthsLastAndNoneOutsideTheTable()
	{
		var cDB = new LoginBonusDB();
		Assert.True(cDB.LoadData("{\"name\":\"l\",\"version\":\"1\",\"data\":[{\"ID\":1,\"Year\":2030,\"Month\":5,\"Day\":[1,2],\"RwdTyp\":[1,140],\"Param\":[0,0],\"AddNum\":[100,2]}]}"));
		Assert.Equal(100, cDB.GetLoginBonus(2030, 5, 1).m_nAddNum);
		Assert.Equal(EGIFT_TYPE.BOOST_MONEY_TWO, cDB.GetLoginBonus(2030, 5, 2).m_eGiftType);
		Assert.Equal(2, cDB.GetLoginBonus(2030, 5, 31).m_nAddNum);
		Assert.Null(cDB.GetLoginBonus(2030, 6, 1));
	}
}

/// <summary>
/// In-process: the gift box's load deletes the expired presents that have an opening limit, then,
/// above 200, the oldest limited ones, in batches of ten; presents without a limit stay.
/// </summary>
public class PresentBoxDeletionTest : KiiStoreTest
{
	public override void Dispose()
	{
		GameParam.ClearPresentBox();
		base.Dispose();
	}

	static void Put(string strId, long nSendDate, bool bOpenLimit)
	{
		var cUsrd = new PresentBoxUsrd { presentType = EGIFT_TYPE.GAME_MONEY, presentParams = new[] { 10 }, sendDate = nSendDate, openLimit = bOpenLimit };
		KiiObject cObj = KiiUser.CurrentUser.Bucket(KiiDefine.BN_US_USER_PRESENTBOX_TBL).NewKiiObject(strId);
		KiiObjectMapper.ToKiiObject(cObj, cUsrd);
		bool bSaved = false;
		cObj.Save((o, e) => bSaved = e == null);
		Frames(() => bSaved);
	}

	int Reason(string strId)
	{
		string strPath = Path.Combine(m_strStore, "users", KiiUser.CurrentUser.ID, "buckets", KiiDefine.BN_US_USER_PRESENTBOX_TBL, "objects", strId + ".json");
		return (int)JsonMapper.ToObject(File.ReadAllText(strPath))["deleteReason"];
	}

	[Fact]
	public void ExpiredLimitedPresentsGoThenTheOldestLimitedAboveTwoHundred()
	{
		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdCreateUser("user1", "pass1", "Taro")));
		long nNow = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		for (int i = 0; i < 12; i++)
		{
			Put("expired" + i, nNow - 8 * 86400 - i, true);
		}
		Put("unlimited_old", nNow - 30 * 86400, false);
		for (int i = 0; i < 201; i++)
		{
			Put("fresh" + i.ToString("000"), nNow - 1000 + i, true);
		}

		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, Run(new KiiCmdLoadPresentBoxData(false)));
		Assert.Equal(200, GameParam.GetPresentBoxListNum());
		Assert.NotNull(GameParam.GetPresentBox("unlimited_old"));
		Assert.Null(GameParam.GetPresentBox("fresh000"));
		Assert.NotNull(GameParam.GetPresentBox("fresh002"));
		for (int i = 0; i < 12; i++)
		{
			Assert.Equal((int)EGIFT_DELETE_REASON.TIME_OVER, Reason("expired" + i));
		}
		Assert.Equal((int)EGIFT_DELETE_REASON.CAPACITY_OVER, Reason("fresh000"));
		Assert.Equal((int)EGIFT_DELETE_REASON.CAPACITY_OVER, Reason("fresh001"));
		Assert.Equal((int)EGIFT_DELETE_REASON.UNOPEN, Reason("fresh002"));
		Assert.Equal((int)EGIFT_DELETE_REASON.UNOPEN, Reason("unlimited_old"));
	}
}

/// <summary>Reaching the other menu: a new account, then the next launch to the galaxy map (as tests/StartupJobTest.cs does).</summary>
internal static class OthersMenuRun
{
	/// <summary>A launch: title, notices, then the login bonus (on a day already taken, straight on to the galaxy map).</summary>
	public const string LAUNCH = "frames 125\ntap UITitle OK\nframes 80\ntap UIInformation Cancel\nframes 60\n";

	/// <summary>The second launch: title, notices, the new day's login bonus, galaxy map.</summary>
	public const string TO_WORLD = LAUNCH + "tap UILogin OK\nframes 150\n";

	/// <summary>Then the other menu.</summary>
	public const string TO_OTHERS = TO_WORLD + "tap UIMenuTop Category06\nframes 30\n";

	/// <summary>
	/// The first launch makes the account; then the money the tutorial's clear would have given,
	/// so that the next launch goes to the map. Returns the player's folder in the Kii store.
	/// </summary>
	public static string NewAccount(HostRun run)
	{
		run.Run("frames 125\ntap UITitle OK\nframes 5\ntap UITerms Select02\nframes 3\nset UIInputUserName m_LabelUserName Taro\ncall UIInputUserName OnClickButton_OK OK\nframes 80");
		string strBasic = Directory.GetFiles(Path.Combine(run.WorkDir, "kii_store"), "user_basic.json", SearchOption.AllDirectories).Single();
		File.WriteAllText(strBasic, Regex.Replace(File.ReadAllText(strBasic), "\"gameMoney\"\\s*:\\s*0", "\"gameMoney\" : 100"));
		return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(strBasic), "../../.."));
	}

	public static void Present(string strUser, string strId, EGIFT_TYPE eType, int nNum, long nSendDate, bool bOpenLimit)
	{
		string strDir = Path.Combine(strUser, "buckets/us_user_presentbox_tbl/objects");
		Directory.CreateDirectory(strDir);
		File.WriteAllText(Path.Combine(strDir, strId + ".json"), "{\"message\":\"gift " + strId + "\",\"presentType\":" + (int)eType + ",\"presentParams\":[" + nNum
			+ "],\"sendKiiUserID\":\"\",\"sendReason\":10,\"sendDate\":" + nSendDate + ",\"openLimit\":" + (bOpenLimit ? "true" : "false")
			+ ",\"deleteDate\":0,\"deleteReason\":0,\"_version\":1}");
	}

	public static JsonData Read(string strUser, string strBucket, string strId)
	{
		return JsonMapper.ToObject(File.ReadAllText(Path.Combine(strUser, "buckets", strBucket, "objects", strId + ".json")));
	}

	/// <summary>What each `show` printed, with the command lines that follow it up to the next show.</summary>
	public static string[] Shows(string strLog)
	{
		return strLog.Split("> show\n").Skip(1).ToArray();
	}
}
