/// <summary>
/// キャラクタースキルの1行（chara_skill_db の data の要素）.
/// 開放の条件と、開放した時の成長の内容を持つ.
/// </summary>
public class CharaSkillData
{
	public int	OpnID;		// 開放条件の種類
	public int	OpnVl;		// 開放条件の値
	public int	OpnTx;		// 開放条件のテキストID
	public int	GrwID;		// 成長の種類
	public int	GrwVl;		// 成長の値（％）
	public int	GrwTx;		// 成長のテキストID
	public int	GrwIf;		// 成長の開始条件（1 は戦闘開始、それ以外はリアルタイム）
	public int	GrwSt;		// 成長の開始条件の値

	public int GetOpenID(){ return OpnID; }
	public int GetOpenValue(){ return OpnVl; }
	public int GetOpenTextID(){ return OpnTx; }
	public int GetGrowID(){ return GrwID; }
	public int GetGrowValue(){ return GrwVl; }
	public int GetGrowTextID(){ return GrwTx; }
	public int GetGrowStartIf(){ return GrwIf; }
	public int GetGrowStartValue(){ return GrwSt; }
}
