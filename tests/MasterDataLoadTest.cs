using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static HostRun;

/// <summary>The title's master-data step loads every table in Resources/ and the tables answer for their IDs.</summary>
public class MasterDataLoadTest
{
	/// <summary>The repo's Resources, found from this file (HostRun.ResourcesDir misses it when BUILD_ROOT moves bin/).</summary>

	[Fact]
	public void GameDataManagerLoadsEveryTableWithoutErrorAndTheyAnswerForTheirIds()
	{
		var lstLog = new List<string>();
		Action<string> cOldLog = Engine.Log;
		Engine.Reset();
		Engine.ResourcesRoot = ResourcesDir();
		Engine.Log = lstLog.Add;
		try
		{
			// The boot objects the load step uses (the first scene held them).
			foreach (Type cType in new[] { typeof(GameSceneManager), typeof(SoundManager), typeof(GameDataManager), typeof(CharaManager) })
			{
				Engine.CreateBootObject(cType.Name, cType);
			}
			Engine.RunFrame();
			GameDataManager.LoadStart();
			for (int i = 0; i < 200 && !GameDataManager.IsLoadEnd(); i++)
			{
				Engine.RunFrame();
			}
		}
		finally
		{
			Engine.Log = cOldLog;
		}
		Assert.True(GameDataManager.IsLoadEnd());
		Assert.Empty(lstLog.FindAll(s => s.IndexOf("error", StringComparison.OrdinalIgnoreCase) >= 0 || s.Contains("Exception")));

		GalaxyManager cGalaxy = GalaxyManager.s_cInstance;
		Assert.Equal(1, cGalaxy.GetPlanetData(1).ID);
		Assert.Equal(2, cGalaxy.GetPlanetData(2).ID);
		Assert.Equal(cGalaxy.GetGalaxyIdByPlanetId(1), cGalaxy.GetGalaxyIdByPlanetId(2));
		CharaParamData cChara = CharaData.s_cInstance.GetCharaParam(1);
		Assert.Equal(1, cChara.ID);
		Assert.Equal(0, cChara.GetCharaType());
		Assert.Contains(cChara, CharaData.s_cInstance.GetPlayerList());
		Assert.Equal(1, SushiStallDBManager.GetPartsData(cGalaxy.GetPlanetData(1).StlID).ID);
		Assert.Equal(1, SushiStallDBManager.GetWeaponData(1).ID);
		Assert.True(SushiStallDBManager.GetLife(1) > 0);
		Assert.True(ShopDatabaseManager.GetInstance().LoadRequest());   // true only once all five shop tables were read
		Engine.Reset();
	}
}
