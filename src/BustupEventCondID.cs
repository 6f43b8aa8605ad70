public static class BustupEventCondID {
	public enum EBECOND {
		/// <summary>
		/// Condition IDs start at 1, and 9 and 12 are unused.
		/// </summary>
		eBECOND_NONE = 1, // 無条件
		eBECOND_EVENTFLAG_UP = 2, // 条件化フラグおよび条件化フラグ2が全部ONか
		eBECOND_EVENTFLAG_DOWN = 3, // 条件化フラグがOFFか
		eBECOND_CHARA_GET = 4, // キャラを取得しているか
		eBECOND_PLANET = 5, // 惑星IDが上位か  更新時に使用
		eBECOND_GALAXY = 6, // 銀河IDが上位か  更新時に使用
		eBECOND_PLANET_CLEAR = 7, // 指定の惑星がアップかダウンであるか
		eBECOND_PLANET_UNLOCK = 8, // 指定の惑星がアンロック済みであるか
		/// <summary>
		/// A threshold condition that can test either "X or fewer" or "X or more".
		/// </summary>
		eBECOND_PLANET_CLEAR_LOCAL_NUM = 10, // クリアしている惑星がX個以下or以上
		eBECOND_PLANET_CLEAR_TOTAL_NUM = 11, // 全体でクリアしている惑星がX個以下or以上
		eBECOND_QUEST_CLEAR_COUNT = 13, // クエストをクリアした回数がX回以下or以下
		eMAX = 14,
	};
}
