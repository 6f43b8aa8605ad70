/// <summary>
/// キャラクタースキル. CharaData.GetCharaSkill の戻り値の型で、中身はまだない.
/// </summary>
public class CharaSkill
{
}
