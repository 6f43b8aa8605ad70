/// <summary>
/// スキルアイテム・武器ボールのリスト画面の共通処理.
/// </summary>
public static class UIStatusUtil
{
	/// <summary>
	/// スキルアイテムのソート種類. The sort buttons step through these in order and wrap at eSORT_MAX.
	/// </summary>
	public enum ESTATUS_SORTTYPE
	{
		eSORT_LIFE,
		eSORT_ATTACK,
		eSORT_DEFENSE,
		eSORT_CRITICAL,
		eSORT_SKILL,
		eSORT_RATE,
		eSORT_MAX,
	}

	/// <summary>
	/// 能力アイコンの種類. The value is the number in the sprite name "ui_status_skill_icon_NN".
	/// </summary>
	public enum ESTATUS_ICON_TYPE
	{
		eICON_LIFE		= 0,	// 体力
		eICON_ATTACK	= 1,	// 攻撃
		eICON_DEFENSE	= 2,	// 防御
		eICON_SKILL		= 3,	// テク
		eICON_CRITICAL	= 4,	// 知力
	}

	/// <summary>
	/// 武器ボールのソート種類.
	/// </summary>
	public enum EWEAPON_SORTTYPE
	{
		eSORT_ATTACK,
		eSORT_WEIGHT,
		eSORT_ATTR,
	}

	/// <summary>
	/// 1アイテムに表示する能力の数.
	/// </summary>
	private const int ATTR_NUM = 2;

	/// <summary>
	/// お寿司アイコン名.
	/// </summary>
	public static string GetSushiIconName( SkillItemEntity cEntity )
	{
		return GameParamUtil.GetSkillItemIconName( cEntity );
	}

	public static string GetSushiIconName( SkillItemUsrd cSkillItemUsrd )
	{
		return GameParamUtil.GetSkillItemIconName( cSkillItemUsrd );
	}

	/// <summary>
	/// 表示する能力の種類 (ESTATUS_ICON_TYPE) を2つ返す.
	/// The stats above 0 are taken in icon order; a slot with no stat left holds -1.
	/// </summary>
	public static int[] GetAttrType( SkillItemEntity cEntity )
	{
		return GetAttrType( cEntity != null ? cEntity.m_cSkillItemUsrd : null );
	}

	public static int[] GetAttrType( SkillItemUsrd cSkillItemUsrd )
	{
		int[] anType = new int[ATTR_NUM];
		for( int i = 0; i < ATTR_NUM; i++ )
		{
			anType[i] = -1;
		}
		if( cSkillItemUsrd == null )
		{
			return anType;
		}

		// ESTATUS_ICON_TYPE の並び
		int[] anValue = {
			cSkillItemUsrd.life,
			cSkillItemUsrd.attack,
			cSkillItemUsrd.defense,
			cSkillItemUsrd.skill,
			cSkillItemUsrd.critical,
		};
		int nNum = 0;
		for( int i = 0; i < anValue.Length && nNum < ATTR_NUM; i++ )
		{
			if( anValue[i] > 0 )
			{
				anType[nNum] = i;
				nNum++;
			}
		}
		return anType;
	}
}
