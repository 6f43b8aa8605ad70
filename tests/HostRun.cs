using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the program (the host) as its own process on typed commands, in a working folder of its
/// own (save files, the Kii store), and hands back what it printed.
/// </summary>
public sealed class HostRun : IDisposable
{
	public readonly string WorkDir = Path.Combine(Path.GetTempPath(), "hostrun_" + Guid.NewGuid().ToString("N"));

	public HostRun()
	{
		Directory.CreateDirectory(WorkDir);
	}

	/// <summary>The repository's Resources folder.</summary>
	public static string ResourcesDir([System.Runtime.CompilerServices.CallerFilePath] string strSource = "")
	{
		for (var d = new DirectoryInfo(Path.GetDirectoryName(strSource)); d != null; d = d.Parent)
		{
			if (File.Exists(Path.Combine(d.FullName, "Game.sln")))
			{
				return Path.Combine(d.FullName, "Resources");
			}
		}
		throw new DirectoryNotFoundException("Game.sln");
	}

	/// <summary>What each `show` printed, up to the next command.</summary>
	public static string[] Shows(string strLog)
	{
		return strLog.Split("> show\n").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();
	}

	/// <summary>Starts the host with these commands (and optional arguments) and waits for it.</summary>
	public string Run(string strCommands, string strArgs = "")
	{
		string strFile = Path.Combine(WorkDir, "commands.txt");
		File.WriteAllText(strFile, strCommands.Replace("\r", "") + "\nquit\n");
		var cInfo = new ProcessStartInfo("dotnet", "\"" + typeof(GameHost).Assembly.Location + "\" " + strArgs + " \"" + strFile + "\"")
		{
			WorkingDirectory = WorkDir,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		cInfo.Environment["UNITY_RESOURCES"] = ResourcesDir();
		cInfo.Environment.Remove("KII_STORE_DIR");
		using (Process cProc = Process.Start(cInfo))
		{
			var strErr = cProc.StandardError.ReadToEndAsync();
			string strOut = cProc.StandardOutput.ReadToEnd();
			Assert.True(cProc.WaitForExit(300000), "the host did not stop");
			return strOut + strErr.Result;
		}
	}

	public void Dispose()
	{
		try { Directory.Delete(WorkDir, true); } catch (IOException) { }
	}
}

/// <summary>Drives a server command in-process as APIManager does: Call, then a frame and Update until it has a result.</summary>
public static class KiiRun
{
	public static void Frames(Func<bool> cDone)
	{
		for (int i = 0; i < 300 && !cDone(); i++)
		{
			Engine.RunFrame();
		}
		Assert.True(cDone());
	}

	public static EAPI_RESULT Run(KiiCmdBase cCmd)
	{
		cCmd.Call();
		Frames(() => { cCmd.Update(); return cCmd.GetResult() != null; });
		return cCmd.GetResult().m_eApiResult;
	}
}

/// <summary>An in-process test on a Kii store of its own, with the engine and GameParam as the game starts them.</summary>
public abstract class KiiStoreTest : IDisposable
{
	protected readonly string m_strStore = Path.Combine(Path.GetTempPath(), "kiitest_" + Guid.NewGuid().ToString("N"));

	protected KiiStoreTest()
	{
		Engine.Reset();
		KiiCorp.Cloud.Storage.Kii.StoreDir = m_strStore;
		GameParam.InitParam();
	}

	public virtual void Dispose()
	{
		Engine.Reset();
		KiiCorp.Cloud.Storage.Kii.StoreDir = null;
		try { Directory.Delete(m_strStore, true); } catch (IOException) { }
	}
}
