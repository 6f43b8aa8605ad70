using UnityEngine;

/// <summary>
/// チャレンジの難易度
/// ＊テーブルと同じ数でなくてはいけない
/// </summary>
public enum ECHALLENGE_DIFFICULTY
{
	/// <summary>
	/// Values start at 1, so default(ECHALLENGE_DIFFICULTY), which is 0, names no level; the member
	/// count must match the table.
	/// </summary>
	eDIFFICULTY_EASY = 1,
	eDIFFICULTY_NORMAL = 2,
	eDIFFICULTY_HARD = 3,

}
