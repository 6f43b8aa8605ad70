using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The debug viewers (sound, map, shader menu, viewer camera), started on their own scene.</summary>
public class DebugViewersJobTest
{
	const BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

	[Fact]
	public void SoundViewerPlaysTheSelectedBgmAndItsStopButtonStopsIt()
	{
		using (var run = new HostRun())
		{
			// The clips are loaded as the title's data load does (the viewer alone has the title's only).
			// ">>" twice moves the BGM row from DUMMY to BATTLE_NORMAL_01; its name button plays it, "X" stops it.
			// Handle 1 (that request) has a play time only while its sound object plays.
			const string PLAYING = "call SoundManager EasyGetPlayBGMID\ncall SoundManager EasyGetPlayDSPTimeBGM 1\n";
			// Then the first two SE rows step to ENTER01: the second row's name button plays it alone.
			string strSeRows = string.Concat(Enumerable.Repeat("gui >> 2\nframes 1\ngui >> 3\nframes 1\n", 3));
			string log = run.Run("frames 2\ncall SoundManager LoadStart\ngui >>\nframes 1\ngui >>\nframes 1\ngui BATTLE_NORMAL_01\nframes 2\n" + PLAYING + "gui X\nframes 2\n" + PLAYING
				+ strSeRows + "frames 1\nshow\ngui ENTER01 2\nframes 2\nshow", "--scene SoundViewer");
			int nPlayed = log.IndexOf("SoundManager.EasyGetPlayBGMID = BATTLE_NORMAL_01");
			Assert.True(nPlayed > 0, log);
			Assert.Contains("played: BATTLE_NORMAL_01", log);
			Assert.Matches("EasyGetPlayDSPTimeBGM = 0\\.[0-9]*[1-9]", log.Substring(nPlayed));
			int nStopped = log.IndexOf("SoundManager.EasyGetPlayBGMID = 0", nPlayed);
			Assert.True(nStopped > 0, log);
			Assert.Matches("EasyGetPlayDSPTimeBGM = 0\r?\n", log.Substring(nStopped));
			Assert.DoesNotContain("Exception in Sound", log);
			string[] astrShow = HostRun.Shows(log);
			Assert.Contains("button ENTER01 | button X | button >> | button >>| | button |<< | button << | button ENTER01", astrShow[0]);
			Assert.EndsWith("played: BATTLE_NORMAL_01, ENTER01", astrShow[1]);
		}
	}

	[Fact]
	public void MapViewerBuildsARandomMapAndCombinesItsMeshes()
	{
		using (var run = new HostRun())
		{
			string log = run.Run("frames 2\ncall CombineMultiMeshSet GetBakeResultMesh", "--scene MapViewer");
			Assert.DoesNotContain("Exception in MapViewer", log);
			Assert.Contains("CombineMultiMeshSet.GetBakeResultMesh = MB3_MeshBaker(Clone)-mesh", log);
		}
	}

	[Fact]
	public void SoundManagerRestartsBgmOnlyWhenForcedAndHonoursThePlayFlags()
	{
		Engine.Reset();
		Engine.ResourcesRoot = HostRun.ResourcesDir();
		Engine.CreateBootObject("SoundManager", c =>
		{
			if (c is SoundManager)
			{
				var cSe = new GameObject("_seBank");
				cSe.transform.parent = c.transform;
				typeof(SoundManager).GetField("_seBank", ANY).SetValue(c, cSe.AddComponent<SoundBank>());
			}
		}, typeof(SoundManager));
		Engine.RunFrame();		// Start: both tables, the title clips TITLE and ENTER01
		try
		{
			SoundManager.EasyPlayBGM(SoundLabel.BGM.TITLE);
			Engine.RunFrame();
			SoundManager.EasyPlayBGM(SoundLabel.BGM.TITLE);		// the same BGM again: kept playing
			Engine.RunFrame();
			Assert.Equal(new[] { "TITLE" }, Engine.PlayedClips);
			SoundManager.EasyPlayBGM(SoundLabel.BGM.TITLE, true);	// forced, as the viewer does: restarted
			Engine.RunFrame();
			Assert.Equal(2, Engine.PlayedClips.Count);

			SoundManager.SetPlayFlag(SoundManager.FLAG_PLAY_SE);	// BGM off: a stop keeps it
			SoundManager.EasyStopBGM();
			Assert.Equal(SoundLabel.BGM.TITLE, SoundManager.EasyGetPlayBGMID());
			SoundManager.SetPlayFlag(SoundManager.FLAG_PLAY_ALL);
			SoundManager.EasyStopBGM();
			Assert.Equal((SoundLabel.BGM)0, SoundManager.EasyGetPlayBGMID());
			SoundManager.EasyPlayBGM(SoundLabel.BGM.TITLE);		// after a stop the same BGM plays again
			Engine.RunFrame();
			Assert.Equal(3, Engine.PlayedClips.Count);

			// Each SE request has its own handle, but at most three of one label start in a frame.
			Engine.PlayedClips.Clear();
			uint[] anHandle = Enumerable.Range(0, 5).Select(i => SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01)).ToArray();
			Assert.Equal(5, anHandle.Where(h => h != 0).Distinct().Count());
			Engine.RunFrame();
			Assert.Equal(new[] { "ENTER01", "ENTER01", "ENTER01" }, Engine.PlayedClips);
			SoundManager.SetPlayFlag(SoundManager.FLAG_PLAY_BGM);	// SE off: no handle
			Assert.Equal(0u, SoundManager.EasyPlaySE(SoundLabel.SE.ENTER01));
		}
		finally
		{
			SoundManager.SetPlayFlag(SoundManager.FLAG_PLAY_ALL);
			SoundManager.EasyStopBGM();
			Engine.Reset();
		}
	}

	[Fact]
	public void ShaderMenuWritesItsValuesOnTheBakedCharactersMaterial()
	{
		Engine.Reset();
		CharaManager cManager = Engine.CreateBootObject<CharaManager>("CharaManager");
		Engine.RunFrame();
		FieldInfo cPlayerField = typeof(CharaManager).GetField("s_cGameObjectPlayer", ANY);
		try
		{
			// A player whose body draws with one material, baked into one renderer.
			var cPlayer = new GameObject("Player");
			var cBody = new GameObject("Body");
			cBody.transform.parent = cPlayer.transform;
			var cMaterial = new Material(Shader.Find("Toon"));
			SkinnedMeshRenderer cRenderer = cBody.AddComponent<SkinnedMeshRenderer>();
			cRenderer.sharedMesh = new Mesh();
			cRenderer.sharedMaterial = cMaterial;
			cPlayerField.SetValue(null, cPlayer);
			cManager.m_cMeshBakerPrefab = new GameObject("Baker", typeof(MB3_MeshBaker));
			cManager.CharacterCombineMeshPlayer();
			Assert.Same(cMaterial, cManager.GetMeshBackerRenderer().sharedMaterial);

			ShaderMenu cMenu = Engine.CreateBootObject<ShaderMenu>("ShaderMenu");
			cMenu.SetHueValue(0.25f);
			cMenu.SetSaturationValue(0.5f);
			cMenu.SetLightnessValue(0.75f);
			Engine.RunFrame();
			var cProps = (Dictionary<string, object>)typeof(Material).GetField("m_props", ANY).GetValue(cMaterial);
			Assert.Equal(new object[] { 0.25f, 0.5f, 0.75f }, new[] { cProps["_Hue"], cProps["_Saturation"], cProps["_Lightness"] });
			Assert.Contains("label Hue=0.25", Engine.GuiTexts);
		}
		finally
		{
			cPlayerField.SetValue(null, null);
			Engine.Reset();
		}
	}

	[Fact]
	public void ViewerCameraMovesAndTurnsOnlyWhileTheRightButtonIsHeld()
	{
		Engine.Reset();
		ViewerCamera cCamera = Engine.CreateBootObject<ViewerCamera>("ViewerCamera");
		Engine.SetKey(KeyCode.W, true);
		Engine.RunFrame();
		Assert.Equal(0f, cCamera.transform.position.z);		// W alone: nothing

		Engine.SetMouse(100f, 100f, true, 1);
		Engine.SetKey(KeyCode.S, true);						// W wins over S
		Engine.RunFrame();
		Assert.Equal(0.6f, cCamera.transform.position.z, 3);
		Engine.SetMouse(110f, 100f, true, 1);				// 10 px right turns 2 degrees about up
		Engine.RunFrame();
		Assert.Equal(Mathf.Sin(2f * Mathf.Deg2Rad), cCamera.transform.forward.x, 3);

		Engine.SetMouse(110f, 100f, false);
		Engine.RunFrame();
		Engine.SetMouse(110f, 100f, true);					// the left button does not drive it
		Engine.RunFrame();
		Assert.Equal(1.2f, cCamera.transform.position.z, 1);
		Engine.Reset();
	}
}
