/*
 * End-to-end and in-process tests of the other menu. BooksOptionsJobTest drives a HostRun with a
 * script of taps, frame waits, calls and show commands, then checks the show dumps that
 * OthersMenuRun.Shows splits out, in order, and the JSON objects the run leaves in the account's
 * store. SetFlags seeds collection bits in that store before the run starts. OptionVolumeTest
 * builds SoundManager and UIOption as boot objects and steps frames by hand.
 * CollectionSetRewardTest runs Kii commands directly against the store and reads the results back
 * through GameParam.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using KiiCorp.Cloud.Storage;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// The sushi and enemy books, the options, the other menu's
/// balance, credit and web pages. The player's collection is put into the store before the run.
/// </summary>
public class BooksOptionsJobTest
{
	/// <summary>
	/// Overwrites only the first anByte.Length elements of the named array in the account's
	/// collection object and leaves any later elements as they were.
	/// </summary>
	static void SetFlags(string strUser, string strBook, string strField, params int[] anByte)
	{
		string strPath = Path.Combine(strUser, "buckets/us_collection_" + strBook + "_tbl/objects/collection_" + strBook + ".json");
		JsonData cData = JsonMapper.ToObject(File.ReadAllText(strPath));
		for (int i = 0; i < anByte.Length; i++)
		{
			cData[strField][i] = anByte[i];
		}
		File.WriteAllText(strPath, cData.ToJson());
	}

	[Fact]
	public void TheBooksShowTheEntriesADetailIsMarkedSeenOnBackAndACompletedSetIsRewarded()
	{
		using (var run = new HostRun())
		{
			string strUser = OthersMenuRun.NewAccount(run);
			SetFlags(strUser, "sushi", "collectionFlag", 250, 15);	// entries 1 and 3-11: a set of ten, entry 2 not collected
			// The value 2 sets only bit 1 of the first byte, so the enemy book holds entry 1
			// alone.
			SetFlags(strUser, "enemy", "collectionFlag", 2);
			// Each show adds one dump to astrShow in script order: the sushi book's opening
			// dialog, both icon taps, the enemy detail, the menu after Back, and the gift box,
			// which also takes the final call's output.
			string[] astrShow = OthersMenuRun.Shows(run.Run(OthersMenuRun.TO_OTHERS + "tap UIOthersTop Select01\nframes 60\nshow\n"
				+ "call UISystemDialog OnClickButton_00 x\nframes 30\ntap UISushiBook m_cUIBookIcon00002\nframes 30\ntap UISushiBook m_cUIBookIcon00001\nframes 30\nshow\n"
				+ "call UISushiBookDetail OnClickButton_00 x\nframes 30\ntap UISushiBook Back\nframes 60\n"
				+ "tap UIOthersTop Select02\nframes 30\ntap UIEnemyBook m_cUIBookIcon00001\nframes 30\nshow\n"
				+ "call UIEnemyBookDetail OnClickButton_00 x\nframes 30\ntap UIEnemyBook Back\nframes 60\nshow\n"
				+ "tap UIOthersTop Select05\nframes 60\nshow\ntap UIGiftBox Select01\nframes 100\ncall UISystemDialog OnClickButton_00 x\nframes 60\ncall GameParam GetTotalPaidPoint"));
			// The count of 10 is the seeded set: 250 gives entries 1 and 3 to 7, and 15 gives
			// entries 8 to 11.
			Assert.Contains("m_lbMessage: SUSHI_BOOK_REWARD_MESSAGE 10", astrShow[0]);
			Assert.Matches("ui UISushiBook \\[Open\\]\n    m_LabelID: No.001\n    m_LabelID: No.002", astrShow[1]);
			// the icon of an entry not collected takes no tap; a collected one opens its detail
			Assert.Matches("ui UISushiBookDetail \\[Open\\]\n    m_LabelID: No.001\n    m_LabelName: 黒まぐろ", astrShow[1]);
			Assert.Contains("m_Texture: [sushi_001]", astrShow[1]);
			Assert.Matches("ui UIEnemyBookDetail \\[Open\\]\n    m_LabelID: No.001\n    m_LabelName: アジン", astrShow[2]);
			Assert.Contains("ui UIOthersTop [Open]", astrShow[3]);
			// the set's reward: the points that the server's table gives its present ID, in the gift box
			Assert.Contains("m_cMoneyLabel: GIFTBOX_INDEX_PAID_POINT NAME_PAID_POINT 5\n", astrShow[4]);
			Assert.Contains("GameParam.GetTotalPaidPoint = 5", astrShow[4]);

			JsonData cSushi = OthersMenuRun.Read(strUser, "us_collection_sushi_tbl", "collection_sushi");
			// Bit 0 of rewardFlag marks the first set's reward as claimed.
			Assert.Equal(1, (int)cSushi["rewardFlag"][0]);
			// Mask 6 keeps the bits for entries 1 and 2. The result 2 means entry 1 was marked
			// seen and entry 2, whose icon took no tap, was not.
			Assert.Equal(2, (int)cSushi["newFlag"][0] & 6);
			Assert.Equal(2, (int)OthersMenuRun.Read(strUser, "us_collection_enemy_tbl", "collection_enemy")["newFlag"][0] & 2);
		}
	}

	[Fact]
	public void OptionsSavedWithOkAreReadBackOnTheNextStartAndBackDiscardsAChange()
	{
		using (var run = new HostRun())
		{
			// The first visit moves the BGM cursor, taps Select00 and Select02, and saves with OK.
			// The second visit taps Select01 and then leaves with Back.
			OthersMenuRun.NewAccount(run);
			// the BGM cursor dragged from 0.7 of its 290-long track back by 145: half of it less
			string log = run.Run(OthersMenuRun.TO_OTHERS + "tap UIOthersTop Select00\nframes 30\n"
				+ "drag UIOption m_cSpriteBGMSpeakerCursor -145 0\nframes 2\ncall SoundManager GetMasterVolumeBGM\n"
				+ "tap UIOption Select00\nframes 2\ntap UIOption Select02\nframes 2\ntap UIOption OK\nframes 30\n"
				+ "tap UIOthersTop Select00\nframes 30\ntap UIOption Select01\nframes 2\ntap UIOption Back\nframes 30\n"
				+ "call GameParam GetOptionQualityHigh");
			// Back drops the second visit's change, so the values saved with OK remain.
			Assert.Contains("GameParam.GetOptionQualityHigh = False", log);
			// 0.7 − 145/290 = 0.7 − 0.5 = 0.2.
			Assert.Contains("SoundManager.GetMasterVolumeBGM = 0.2", log);
			// Reads the option save written to the run's work directory to show that OK persisted
			// the values, not just applied them.
			AppSaveData cSave = JsonUtil.Deserialize<AppSaveData>(Encoding.UTF8.GetString(SaveUtil.Load(Path.Combine(run.WorkDir, "save/appsave.dat"), "PLACEHOLDER_KEY!")));
			Assert.False(cSave.m_bOptionQualityHigh);
			Assert.False(cSave.m_bOptionPlayCutin);
			Assert.Equal(0.2f, cSave.volumeBgm, 3);

			// The same run continues through the title, so the values checked next are the ones
			// loaded back from the save.
			log = run.Run("frames 125\ntap UITitle OK\nframes 80\ncall GameParam GetOptionQualityHigh\ncall GameParam GetOptionPlayCutin\ncall SoundManager GetMasterVolumeBGM");
			Assert.Contains("GameParam.GetOptionQualityHigh = False", log);
			Assert.Contains("GameParam.GetOptionPlayCutin = False", log);
			Assert.Contains("SoundManager.GetMasterVolumeBGM = 0.2", log);
		}
	}

	[Fact]
	public void TheOtherMenuShowsTheBalanceOpensTheCreditAndTheWebPagesOfAppDefine()
	{
		using (var run = new HostRun())
		{
			string strUser = OthersMenuRun.NewAccount(run);
			string strAppUser = Path.Combine(run.WorkDir, "kii_store/buckets/gs_app_user_tbl/objects", Path.GetFileName(strUser) + ".json");
			// Replaces the account's zero balances with paid 3 and free 4, so the two counts can
			// be told apart in the balance view.
			File.WriteAllText(strAppUser, Regex.Replace(Regex.Replace(File.ReadAllText(strAppUser),
				"\"paidPoint\"\\s*:\\s*0", "\"paidPoint\" : 3"), "\"paidPointFree\"\\s*:\\s*0", "\"paidPointFree\" : 4"));
			// Each of these entries opens one web page, in the same order as astrUrl.
			int[] anPage = { 3, 7, 8, 10, 11, 12, 13 };
			// Select09 opens the credit. The Select03 tap made while the credit shows opens no
			// page, so exactly seven URLs are logged.
			string log = run.Run(OthersMenuRun.TO_OTHERS + string.Concat(anPage.Select(n => "tap UIOthersTop Select" + n.ToString("00") + "\nframes 1\n"))
				+ "tap UIOthersTop Select06\nframes 30\nshow\ntap UIResourceConfirm Cancel\nframes 30\ntap UIOthersTop Select09\nframes 30\nshow\n"
				+ "tap UIOthersTop Select03\nframes 1\ntap UICredit Cancel\nframes 30\ntap UIOthersTop Select04\nframes 30\nshow");
			string[] astrUrl = { AppDefine.WWW_TITLE_SITE, AppDefine.WWW_HELP, AppDefine.WWW_SUPPORT, AppDefine.WWW_SMARTPHONE_RULE,
				AppDefine.WWW_PRIVACY_POLICY, AppDefine.WWW_SETTLEMENT_OF_FUNDS, AppDefine.WWW_SPEC_CM_TRANSACTIONS };
			Assert.Equal(astrUrl, Regex.Matches(log, "Application.OpenURL: (.*)").Select(m => m.Groups[1].Value).ToArray());
			string[] astrShow = OthersMenuRun.Shows(log);
			// The total is the sum of both balances: 3 + 4 = 7.
			Assert.Contains("m_LabelText_ResourceAll: 7", astrShow[0]);
			Assert.Contains("m_LabelText_ResourceDetail: 3 / 4", astrShow[0]);
			Assert.Contains("ui UICredit [Open]", astrShow[1]);
			Assert.DoesNotContain("UIResourceConfirm [Open]", astrShow[1]);
			Assert.Contains("[host] tap Select03: its button is disabled", log);	// the menu's entries are off while the credit shows
			// the server holds no notice: an empty list is shown as the default text
			Assert.Contains("m_InfomationLabel: [000000FF]INFORMATION_DEFAULT_TEXT", astrShow[2]);
		}
	}

	[Fact]
	public void TheBalanceOpenedAgainShowsPointsReceivedSinceTheFirstOpening()
	{
		using (var run = new HostRun())
		{
			string strUser = OthersMenuRun.NewAccount(run);
			// A free paid-point present of 5, dated ten seconds back and not yet received, waits
			// in the gift box.
			OthersMenuRun.Present(strUser, "p_coral", EGIFT_TYPE.PAID_POINT_FREE, 5, DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 10, false);
			string[] astrShow = OthersMenuRun.Shows(run.Run(OthersMenuRun.TO_OTHERS + "tap UIOthersTop Select06\nframes 30\nshow\ntap UIResourceConfirm Cancel\nframes 30\n"
				+ "tap UIOthersTop Select05\nframes 60\ntap UIGiftBox Select01\nframes 100\ncall UISystemDialog OnClickButton_00 x\nframes 60\ntap UIGiftBox Cancel\nframes 60\n"
				+ "tap UIOthersTop Select06\nframes 30\nshow"));
			Assert.Contains("m_LabelText_ResourceAll: 0", astrShow[0]);
			// The second opening reads the balance again after the present is received: 0 paid and
			// 5 free.
			Assert.Contains("m_LabelText_ResourceAll: 5", astrShow[1]);
			Assert.Contains("m_LabelText_ResourceDetail: 0 / 5", astrShow[1]);
		}
	}
}

/// <summary>In-process: the option gauges set the volumes while open, and Back puts the opening volumes back.</summary>
public class OptionVolumeTest : IDisposable
{
	/// <summary>
	/// Each test starts from a reset engine with the real resources and fresh game parameters.
	/// </summary>
	public OptionVolumeTest()
	{
		Engine.Reset();
		Engine.ResourcesRoot = HostRun.ResourcesDir();
		GameParam.InitParam();
	}

	public void Dispose()
	{
		Engine.Reset();
		// Option values live in static GameParam state, so they are reset here so later tests see
		// the defaults.
		GameParam.ResetOption();
	}

	[Fact]
	public void TheGaugesSetTheVolumesLiveAndBackRestoresThem()
	{
		// The SE bank is set on SoundManager's private field by reflection as the object is
		// created.
		Engine.CreateBootObject("SoundManager", c =>
		{
			if (c is SoundManager)
			{
				var cSe = new GameObject("_seBank");	// the prefab held two banks, as the host gives it
				cSe.transform.parent = c.transform;
				typeof(SoundManager).GetField("_seBank", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(c, cSe.AddComponent<SoundBank>());
			}
		}, typeof(SoundManager));
		UIOption cOption = Engine.CreateBootObject("UIOption", OthersScene.BeforeAwake, typeof(UIOption)).GetComponent<UIOption>();
		Engine.RunFrame();
		// Set after the first frame so that Anime_Open reads these values as the opening volumes.
		GameParam.SetOptionLcld(new OptionLcld { m_fVolumeBGM = 0.5f, m_fVolumeSE = 0.8f });

		cOption.Anime_Open();
		Engine.RunFrame();
		Engine.RunFrame();
		Assert.Equal(0.5f, SoundManager.GetMasterVolumeBGM(), 3);
		Assert.Equal(0.8f, SoundManager.GetMasterVolumeSE(), 3);

		// a drag of the BGM cursor to a tenth of its track, and of the SE cursor past its end
		cOption.transform.Find("m_cSpriteBGMSpeakerCursor").localPosition = new Vector3(29f, 0f, 0f);
		cOption.transform.Find("m_cSpriteSESpeakerCursor").localPosition = new Vector3(400f, 0f, 0f);
		Engine.RunFrame();
		Engine.RunFrame();
		Assert.Equal(0.1f, SoundManager.GetMasterVolumeBGM(), 3);
		Assert.Equal(1.0f, SoundManager.GetMasterVolumeSE(), 3);

		// Back applies the volumes the option screen opened with and leaves the stored option
		// value at 0.5.
		cOption.OnClick_Back(null);
		Engine.RunFrame();
		Assert.Equal(0.5f, SoundManager.GetMasterVolumeBGM(), 3);
		Assert.Equal(0.8f, SoundManager.GetMasterVolumeSE(), 3);
		Assert.Equal(0.5f, GameParam.GetOptionVolumeBGM());
	}
}

/// <summary>In-process: every tenth collected entry completes a set; its reward is claimed once and pays through the present box.</summary>
public class CollectionSetRewardTest : KiiStoreTest
{
	/// <summary>
	/// Collection and present-box state is static in GameParam, so it is cleared here before the
	/// store is torn down.
	/// </summary>
	public override void Dispose()
	{
		GameParam.SetSushiCollectionUsrd(new SushiCollectionUsrd());
		GameParam.ClearPresentBox();
		base.Dispose();
	}

	[Fact]
	public void TheTenthEntryCompletesASetWhoseRewardIsClaimedOnceAndArrivesAsAPresent()
	{
		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, KiiRun.Run(new KiiCmdCreateUser("user1", "pass1", "Taro")));
		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, KiiRun.Run(new KiiCmdLoadCollectionData()));
		// Nine entries, 1 to 9, complete no set.
		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, KiiRun.Run(new KiiCmdSushiCollectionGet(Enumerable.Range(1, 9).ToArray())));
		Assert.False(GameParam.GetSushiCollectionRewardExistFlag());
		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, KiiRun.Run(new KiiCmdSushiCollectionGet(new[] { 10 })));
		Assert.True(GameParam.GetSushiCollectionRewardExistFlag());

		// the game server's table of paid-point presents: the first sushi set gives 5
		KiiObject cMst = Kii.Bucket("gs_paid_point_present_tbl").NewKiiObject(SushiCollectionUsrd.REWARD_ID[0].ToString());
		cMst["paidPoint"] = 5;
		bool bSaved = false;
		cMst.Save((o, e) => bSaved = e == null);
		KiiRun.Frames(() => bSaved);

		// Claiming set 0 marks it rewarded and clears the pending flag.
		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, KiiRun.Run(new KiiCmdSushiCollectionReward(0)));
		Assert.True(GameParam.GetSushiCollectionRewardFlag(0));
		Assert.False(GameParam.GetSushiCollectionRewardExistFlag());
		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, KiiRun.Run(new KiiCmdLoadPresentBoxData(false)));
		// Single also checks that the claim produced exactly one present.
		PresentBoxUsrd cPresent = GameParam.GetPresentBoxList().Single();
		Assert.Equal(EGIFT_TYPE.PAID_POINT_FREE, cPresent.presentType);
		Assert.Equal(5, cPresent.presentParams[0]);

		// Entries 11 to 20 complete a second set, so a reward is pending again.
		Assert.Equal(EAPI_RESULT.eSUCCESS_RANGE_MIN, KiiRun.Run(new KiiCmdSushiCollectionGet(Enumerable.Range(11, 10).ToArray())));
		Assert.True(GameParam.GetSushiCollectionRewardExistFlag());
		// An index equal to REWARD_ID.Length is past the last set and is refused as a bad request.
		Assert.Equal(EAPI_RESULT.eERR_BAD_REQUEST, KiiRun.Run(new KiiCmdSushiCollectionReward(SushiCollectionUsrd.REWARD_ID.Length)));
	}
}
