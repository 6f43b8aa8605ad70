using System;
using System.IO;

/// <summary>
/// The program's start: boots the game on the engine stand-in and reads typed commands, one per
/// line, from standard input or from the file named on the command line.
/// usage: Host [--scene Name] [commands.txt]
/// </summary>
public static class Program
{
	public static int Main(string[] astrArgs)
	{
		string strScene = null;
		TextReader cIn = Console.In;
		for (int i = 0; i < astrArgs.Length; i++)
		{
			if (astrArgs[i] == "--scene" && i + 1 < astrArgs.Length)
			{
				strScene = astrArgs[++i];
			}
			else
			{
				cIn = new StreamReader(astrArgs[i]);
			}
		}

		var cHost = new GameHost(Console.Out);
		cHost.Boot(strScene);
		string strLine;
		while ((strLine = cIn.ReadLine()) != null)
		{
			Console.WriteLine("> " + strLine);
			if (!cHost.Execute(strLine))
			{
				break;
			}
		}
		return 0;
	}
}
