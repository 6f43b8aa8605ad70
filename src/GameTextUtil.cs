using UnityEngine;

/// <summary>
/// GameTextで文字列置換が必要な時に使ってね
/// </summary>
public static class GameTextUtil
{
	/// <summary>
	/// この TAG__ は テキスト内で置き換えたい部分に書いておく文字列
	/// strValue::整数、少数 など何か表示したい件数を指定する
	/// 利用例::
	///		「1800円で<num>枚売却」→ 「1800円で15枚売却」
	/// </summary>
	public const string m_sNum = "<num>";
	/// <summary>
	/// 回数、ダメージ変動を分かりやすくピンクにするのに使う
	/// strValue::整数 表示したい件数
	/// </summary>
	public const string m_sNum01 = "<num01>";
	/// <summary>
	/// 回数、ダメージ変動を分かりやすくブルーにするのに使う
	/// strValue::整数 表示したい件数
	/// </summary>
	public const string m_sNum02 = "<num02>";
	
	/// <summary>
	/// 動的に称号を変えたい時
	/// （課題や実績などで任意につけれる称号あれば後で動的に変えられるように仕込んでおくために使う）
	/// </summary>
	public const string m_sTitle = "<title>";

	/// <summary>
	/// ユーザー名
	/// </summary>
	public const string m_sName = "<name>";

	/// <summary>
	/// 系統植民地名
	/// </summary>
	public const string m_sChallengeName = "<challenge_name>";
	
	/// <summary>
	/// 変換したいタグ。配列を使ってるので、タグの追加は、それぞれの配列に同じだけデータを入れてね
	/// </summary>
	private static string[] m_sTagText = new string[]{"<user_name>",
															"<player_name>", //今ログイン中のプレイヤー（名前は様々）
															"<mascot_chara>", //相棒であるキャラ（名前固定）
															"<game_money>"}; //ログインしてるプレイヤーのお金

	/// <summary>
	/// 変換する文字列
	/// </summary>
	private static string[] m_sChangeText = null;
	
	/// <summary>
	/// プレイヤーによって名前やお金量が変わるからタグにしておく
	/// </summary>
	private static void Init()
	{
		// Rebuilt on each conversion, so the current player name and money are used.
		// Order must match m_sTagText index for index.
		m_sChangeText = new string[]    {"眠太郎",
										 GameParam.GetActivePlayerEntity().m_cCharaParam.GetName(),//今ログイン中のプレイヤー（名前は様々）
										 "米ちゃん", //相棒であるキャラ（名前固定）
										 GameParam.GetGameMoney().ToString()};//ログインしてるプレイヤーのお金
	}

	/// <summary>
	/// 指定のタグ文字列を1つを変換する関数
	/// </summary>
	/// <returns>string：変換された文字列</returns>
	/// <param name="strTarget">string: 変換したい文（構文）</param>
	/// <param name="strTag">string: 変えたいタグが書かれている部分（例： "<user_name>"　※基本直接代入するよりメンバ変数の配列使った方が良い）</param>
	/// <param name="strConv">string: 変えたい、挿入したい文字（例：プレイヤー名）</param>
	public static string ConvTextTag(string strTarget, string strTag, string strConv)
	{
		string strRet = strTarget; //変換できなかったとき用に、戻り値にいれとく
		
		// Returns the input unchanged when the tag is absent; a null strTarget or strTag throws.
		if(strTarget.Contains(strTag))
		{
			strRet = strTarget.Replace(strTag , strConv);
		}
		
		return strRet;
	}
	
	/// <summary>
	/// 文字列置換の実態です。
	/// </summary>
	/// <returns>置換後の文字列</returns>
	/// <param name="sBaseSTR">置換のベースとなる文字列</param>
	public static string ConvTextTag(string sBaseSTR)
	{
		Init();
		
		for(int i = 0; i < m_sTagText.Length; i++)
		{
			if(sBaseSTR.Contains(m_sTagText[i]))
			{
				// Tags are replaced in array order, so a replacement that itself contains a later
				// tag would also be replaced.
				sBaseSTR = sBaseSTR.Replace(m_sTagText[i] , m_sChangeText[i]);
			}
		}
		return sBaseSTR;
	}


	public static string ConvTextTag( EGAMETEXT eTextID )
	{
		Init();

		GameText cGameText = GameText.GetInstance();
		string sBaseSTR = null;
		// With no GameText instance sBaseSTR stays null and the loop below throws.
		if(cGameText != null)
		{
			sBaseSTR = cGameText.GetText(eTextID);
		}

		for(int i = 0; i < m_sTagText.Length; i++)
		{
			if(sBaseSTR.Contains(m_sTagText[i]))
			{
				sBaseSTR = sBaseSTR.Replace(m_sTagText[i] , m_sChangeText[i]);
			}
		}
		return sBaseSTR;

	}

}
