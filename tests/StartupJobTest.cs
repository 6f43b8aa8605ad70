/*
 * Drives the game through HostRun scripts of frames, taps, calls and show commands, then checks
 * the printed screens together with the save and store files left under run.WorkDir. Within one
 * test, a single HostRun serves several Run calls, so each launch reads the account, app save and
 * store objects the earlier launch wrote. Editing the store's JSON files between launches changes
 * what the next launch loads. ReadSave reads a save file back with its key as UTF-8 JSON.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;
using static HostRun;

/// <summary>
/// Title, new account (terms, name), log-in and data sync, update hub, galaxy map.
/// </summary>
public class StartupJobTest
{
	/// <summary>What each `show` printed, in order.</summary>

	static T ReadSave<T>(string strPath, string strKey) where T : class
	{
		byte[] abyData = SaveUtil.Load(strPath, strKey);
		// A failed read stops the test here, rather than passing null on to the decoder.
		Assert.NotNull(abyData);
		return JsonUtil.Deserialize<T>(Encoding.UTF8.GetString(abyData));
	}

	[Fact]
	public void FirstLaunchRegistersThenSecondLaunchLogsInAndReachesTheGalaxyMap()
	{
		using (var run = new HostRun())
		{
			// The script has four show commands, so astrShow[0..3] hold the screens after the
			// terms, the empty name, the name Bigidiot and the name Taro.
			string[] astrShow = Shows(run.Run(
				"frames 125\ntap UITitle OK\nframes 5\nshow\ntap UITerms Select02\nframes 3\n" +
				"call UIInputUserName OnClickButton_OK OK\nframes 5\nshow\n" +
				"set UIInputUserName m_LabelUserName Bigidiot\ncall UIInputUserName OnClickButton_OK OK\nframes 5\nshow\n" +
				"set UIInputUserName m_LabelUserName Taro\ncall UIInputUserName OnClickButton_OK OK\nframes 80\nshow"));
			Assert.StartsWith("scene: SceneTitle (TERMS)", astrShow[0]);
			Assert.Contains("ui UITerms [Open]", astrShow[0]);
			// the empty name and a name holding a word of the NG-word list are refused: the screen
			// stays open and no Kii user is made
			Assert.All(astrShow[1..3], str => Assert.StartsWith("scene: SceneTitle (INPUT_USER_NAME)", str));
			// The screen is only checked after the second refusal.
			Assert.Contains("ui UIInputUserName [Open]", astrShow[2]);
			// a new player (no money, event 1 not seen) goes on to the tutorial, after the opening event
			Assert.StartsWith("scene: SceneTitle (GO_TUTORIAL)", astrShow[3]);
			Assert.Contains("ui UIBustupEventWindow [Open]", astrShow[3]);

			// The account save from the first launch and appsave.dat both hold the same user ID.
			var cAccount = ReadSave<AccountInfo>(Path.Combine(run.WorkDir, "save/account/account.dat"), AppDefine.ACCOUNT_INFO_FILE_CRYPT_KEY);
			Assert.Equal("Taro", cAccount.userName);
			Assert.StartsWith(KiiDefine.KII_LOGIN_NAME_PREFIX, cAccount.kiiLoginName);
			Assert.Equal(32, cAccount.kiiPassword.Length);
			Assert.Equal(100000001, cAccount.appUserID);
			Assert.Equal(100000001, ReadSave<AppSaveData>(Path.Combine(run.WorkDir, "save/appsave.dat"), "PLACEHOLDER_KEY!").m_nUserID);

			// stands for the tutorial's clear: the player has earned money
			string strBasic = Directory.GetFiles(Path.Combine(run.WorkDir, "kii_store"), "user_basic.json", SearchOption.AllDirectories).Single();
			Assert.Matches("\"userName\"\\s*:\\s*\"Taro\"", File.ReadAllText(strBasic));
			// The regex matches only a gameMoney of 0, so this 100 is the value the galaxy map's
			// m_MoneyLabel shows at the end.
			File.WriteAllText(strBasic, Regex.Replace(File.ReadAllText(strBasic), "\"gameMoney\"\\s*:\\s*0", "\"gameMoney\" : 100"));

			// the server's maintenance (a store object, which play can't set): the title shows the
			// name and ID, then after the notice the information screen, and tries again on close
			string strMaintenance = Path.Combine(run.WorkDir, "kii_store/buckets/gs_maintenance_tbl/objects/m.json");
			Directory.CreateDirectory(Path.GetDirectoryName(strMaintenance));
			File.WriteAllText(strMaintenance, "{}");
			// The four shows come after the title, after tapping OK (the notice), after closing
			// the notice (the information screen), and after cancelling it, when the retry meets
			// maintenance again.
			astrShow = Shows(run.Run("frames 125\nshow\ntap UITitle OK\nframes 20\nshow\ncall UISystemDialog OnClickButton_00 x\nframes 60\nshow\n"
				+ "tap UIInformation Cancel\nframes 20\nshow"));
			Assert.Contains("m_Label_UserName: TITLE_USER_NAME Taro 100,000,001", astrShow[0]);
			Assert.Contains("m_lbMessage: ERR_SERVICE_UNAVAILABLE_NOT_NOTIFY", astrShow[1]);
			Assert.StartsWith("scene: SceneTitle (INFORMATION)", astrShow[2]);
			Assert.Contains("ui UIInformation [Open]", astrShow[2]);
			Assert.Contains("m_lbMessage: ERR_SERVICE_UNAVAILABLE_NOT_NOTIFY", astrShow[3]);
			// With the maintenance object removed, the next launch gets past the service check.
			File.Delete(strMaintenance);

			string strLog = run.Run("frames 125\ntap UITitle OK\nframes 80\nshow\ntap UIInformation Cancel\nframes 50\ntap UILogin OK\nframes 80\nshow");
			astrShow = Shows(strLog);
			// The saved account means this launch skips the terms and goes straight to
			// State_Login.
			Assert.DoesNotContain("(TERMS)", strLog);
			Assert.Contains("## AccountInitSeq.State_Login", strLog);
			Assert.StartsWith("scene: SceneUpdate (INFORMATION)", astrShow[0]);
			Assert.Contains("ui UIInformation [Open]", astrShow[0]);
			Assert.StartsWith("scene: SceneWorld (eSELECT_WORLD)", astrShow[1]);
			Assert.Contains("ui UIWorld", astrShow[1]);
			Assert.Contains("m_cPlanetLabel:", astrShow[1]);
			Assert.Contains("m_MoneyLabel: 100", astrShow[1]);
		}
	}

	[Fact]
	public void AfterThreeHundredFramesTheTitleWaitsForATapWithTheAppSaveWritten()
	{
		using (var run = new HostRun())
		{
			// Nothing is tapped, so no account exists yet and the app save holds user ID 0.
			string[] astrShow = Shows(run.Run("frames 300\nshow"));
			Assert.StartsWith("scene: SceneTitle (TITLE)", astrShow[0]);
			Assert.Contains("ui UITitle", astrShow[0]);
			Assert.Contains("m_Label_Version:", astrShow[0]);
			var cSave = ReadSave<AppSaveData>(Path.Combine(run.WorkDir, "save/appsave.dat"), "PLACEHOLDER_KEY!");
			Assert.Equal(0, cSave.m_nUserID);
			Assert.True(cSave.m_bOptionQualityHigh);
		}
	}

	[Fact]
	public void ALogInTheStoreRefusesShowsTheErrorAndStartsOver()
	{
		using (var run = new HostRun())
		{
			// The saved account names a login the store has no user for, so the log-in is refused.
			var cAccount = new AccountInfo { kiiLoginName = "ln_nobody", kiiPassword = "wrong", userName = "Ghost" };
			Assert.True(SaveUtil.Save(Encoding.UTF8.GetBytes(JsonUtil.Serialize(cAccount)),
				Path.Combine(run.WorkDir, "save/account/account.dat"), AppDefine.ACCOUNT_INFO_FILE_CRYPT_KEY));
			// IsNextDay is called while the error dialog is open, and the dialog's first button
			// then starts over.
			string strLog = run.Run("frames 125\ntap UITitle OK\nframes 10\nshow\ncall GameParam IsNextDay\ncall UISystemDialog OnClickButton_00 x\nframes 20\nshow");
			string[] astrShow = Shows(strLog);
			Assert.Contains("## AccountInitSeq.State_Login", strLog);
			// After the refused log-in, the sequence never reaches the service status step.
			Assert.DoesNotContain("## AccountInitSeq.State_ServiceStatus", strLog);
			Assert.StartsWith("scene: SceneTitle (SV_INIT_ACCOUNT)", astrShow[0]);
			Assert.Contains("GameParam.IsNextDay = True", strLog);	// no log-in: no login date, the day's bonus still due
			Assert.Contains("dialog ", astrShow[0]);
			// Only the log after the button press is searched, which ties the restart to closing
			// the dialog.
			Assert.Contains("SceneManager.StartNewScene: [SceneAppStart]", strLog.Substring(strLog.IndexOf("OnClickButton_00")));
			Assert.StartsWith("scene: SceneTitle (", astrShow[1]);
			Assert.DoesNotContain("dialog ", astrShow[1]);
		}
	}

	[Fact]
	public void ANameOfNothingButSpacesIsEmpty()
	{
		Assert.True(UIInputUserName.CheckFobbiden_Empty(""));
		// The full-width space U+3000 counts as a space, as does an ASCII space.
		Assert.True(UIInputUserName.CheckFobbiden_OnlySpace(" \u3000 "));
		// An empty name passes both the empty check and the only-spaces check.
		Assert.True(UIInputUserName.CheckFobbiden_OnlySpace(""));
		Assert.False(UIInputUserName.CheckFobbiden_OnlySpace(" Taro "));
	}
}
