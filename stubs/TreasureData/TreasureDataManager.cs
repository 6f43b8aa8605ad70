// Stand-in for TreasureDataManager, the Treasure Data analytics sender used by SceneTitle, KpiUtil
// and ServerLogUtil. Nothing is sent (no network) and nothing is recorded.
using System.Collections.Generic;

public static class TreasureDataManager
{
	public static void Init() { }

	public static void AddEvent(string table, Dictionary<string, object> obj) { }
}
