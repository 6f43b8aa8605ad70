using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>A character table loaded from JSON answers by ID; the level table levels up alike in the clear report and the result; AStar finds a path around blocked cells.</summary>
public class CharaTableAndPathTest : IDisposable
{
	readonly string m_strRoot = Path.Combine(Path.GetTempPath(), "charatest_" + Guid.NewGuid().ToString("N"));
	readonly string m_strOldRoot = Engine.ResourcesRoot;

	public CharaTableAndPathTest()
	{
		Engine.Reset();
	}

	public void Dispose()
	{
		Engine.ResourcesRoot = m_strOldRoot;
		Engine.Reset();
		MapManager.s_cInstance = null;
		CharaData.s_cInstance = null;
		try { Directory.Delete(m_strRoot, true); } catch (IOException) { }
	}

	[Fact]
	public void CharaParamTableLoadedFromJsonAnswersById()
	{
		Directory.CreateDirectory(Path.Combine(m_strRoot, "Chara", "Data"));
		File.WriteAllText(Path.Combine(m_strRoot, "Chara", "Data", "chara_param_db.json"),
			"{\"name\":\"chara_param_db\",\"version\":\"1\",\"data\":[" +
			"{\"ID\":1,\"Name\":\"Hero\",\"Type\":0,\"PlID\":1,\"Life\":100,\"Spd\":1.5}," +
			"{\"ID\":4,\"Name\":\"Crab\",\"Type\":1,\"PlID\":0,\"Life\":30}]}");
		Engine.ResourcesRoot = m_strRoot;
		Engine.CreateBootObject("CharaManager", typeof(CharaManager));   // CharaData.Setup builds the ID table only with it

		var cData = new CharaData();
		cData.Start();

		Assert.Equal("Hero", cData.GetCharaParam(1).GetName());
		Assert.Equal(1.5f, cData.GetCharaParam(1).Spd);
		Assert.Equal(30, cData.GetCharaParam(4).Life);
		Assert.Null(cData.GetCharaParam(2));
		Assert.Null(cData.GetCharaParam(5));
		Assert.Equal(new[] { 1 }, cData.GetPlayerList().ConvertAll(c => c.ID));
	}

	[Fact]
	public void ExpReachingALevelsThresholdLevelsUpBothInTheClearReportAndOnTheResult()
	{
		Engine.ResourcesRoot = HostRun.ResourcesDir();
		var cData = new CharaData();
		CharaData.s_cInstance = cData;
		cData.LoadLevelUpData();
		GameParam.GetActionLcld().m_cPlayerEntity = new CharaEntity { m_nLevel = 1, m_nExp = 0 };
		var cTable = new LevelUpDB();
		cTable.LoadData(File.ReadAllText(Path.Combine(Engine.ResourcesRoot, "Chara/Data/level_up_db.json")));
		int nBase = cTable.GetExp(1);	// the exp that leaves level 1
		try
		{
			GameParam.SetResultExp(nBase);
			var cEntity = new ResultEntity();
			Assert.True(CharaData.CalcResultEntity(cEntity));   // what the clear saves
			GameParam.SetActionPlayerExp(nBase);
			Assert.True(cData.CheckLevelUp());                  // what the result shows
			Assert.Equal((2, nBase), (cEntity.m_nLevel, cEntity.m_nExp));
			Assert.Equal(2, GameParam.GetActionPlayerLevel());
		}
		finally
		{
			GameParam.GetActionLcld().m_cPlayerEntity = null;
		}
	}

	[Fact]
	public void ExpReachingTheLevelCapIsSavedAsTheCapsExpThatTheResultShows()
	{
		Engine.ResourcesRoot = HostRun.ResourcesDir();
		var cData = new CharaData();
		CharaData.s_cInstance = cData;
		cData.LoadLevelUpData();
		GameParam.GetActionLcld().m_cPlayerEntity = new CharaEntity { m_nLevel = 1, m_nExp = 1, m_cCharaUsrd = new CharacterUsrd { levelCap = 2 } };
		int nCapExp = cData.GetLevelUpExp(1);	// UIResult's exp at the cap (levelCap - 1)
		try
		{
			GameParam.SetResultExp(nCapExp * 2);
			var cEntity = new ResultEntity();
			Assert.True(CharaData.CalcResultEntity(cEntity));
			Assert.Equal((2, nCapExp, nCapExp - 1), (cEntity.m_nLevel, cEntity.m_nExp, GameParam.GetResultExp()));
		}
		finally
		{
			GameParam.GetActionLcld().m_cPlayerEntity = null;
		}
	}

	/// <summary>A map whose cells are all walkable but the listed ones (and outside the grid).</summary>
	class TestMap : MapGenerator
	{
		public readonly HashSet<(int, int)> Blocked = new HashSet<(int, int)>();
		public override bool CheckWalkAble(int nPosH, int nPosW)
		{
			return nPosH >= 0 && nPosH < 30 && nPosW >= 0 && nPosW < 30 && !Blocked.Contains((nPosH, nPosW));
		}
	}

	[Fact]
	public void AStarGoesAroundBlockedCellsAndKeepsTheOldRouteWhenNoneExists()
	{
		var cMap = new MapManager();
		cMap.Start();
		var cGen = new GameObject("map").AddComponent<TestMap>();
		typeof(MapManager).GetField("m_cMapGenerator", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(cMap, cGen);
		for (int h = 12; h <= 18; h++) cGen.Blocked.Add((h, 15));    // a wall between start and goal

		var cAStar = new AStarData();
		Assert.True(cAStar.Serch(cMap.PointToPosition(15, 13), cMap.PointToPosition(15, 17)));
		AStar cNode = cAStar.GetStart();
		Assert.Equal((15, 13), (cNode.nPosH, cNode.nPosW));
		int nSteps = 0;
		for (; cNode.next != null; cNode = cNode.next, nSteps++)
		{
			AStar cNext = cNode.next;
			int dH = cNext.nPosH - cNode.nPosH, dW = cNext.nPosW - cNode.nPosW;
			Assert.True(Math.Abs(dH) <= 1 && Math.Abs(dW) <= 1 && (dH != 0 || dW != 0));
			Assert.True(cGen.CheckWalkAble(cNext.nPosH, cNext.nPosW));
			if (dH != 0 && dW != 0)   // no corner cutting
			{
				Assert.True(cGen.CheckWalkAble(cNode.nPosH + dH, cNode.nPosW) && cGen.CheckWalkAble(cNode.nPosH, cNode.nPosW + dW));
			}
			Assert.Same(cNode, cNext.prev);
		}
		Assert.Same(cAStar.GetGoal(), cNode);
		Assert.Equal((15, 17), (cNode.nPosH, cNode.nPosW));
		Assert.Equal(10, nSteps);   // the shortest way round the wall's end at h 11, without cutting its corners

		// The goal walled in on every side: no route, and the previous one is kept.
		AStar cOld = cAStar.GetStart();
		for (int h = 20; h <= 22; h++) for (int w = 20; w <= 22; w++) if (h != 21 || w != 21) cGen.Blocked.Add((h, w));
		Assert.False(cAStar.Serch(cMap.PointToPosition(15, 13), cMap.PointToPosition(21, 21)));
		Assert.Same(cOld, cAStar.GetStart());
	}
}
