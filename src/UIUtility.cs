#if !BATTLE_SERVER

using System;
using UnityEngine;

/// <summary>
/// UIユーティリティ.
/// </summary>
public class UIUtility
{

	/// <summary>
	/// アニメーション開始.
	/// </summary>
	public static bool EasyStartAnime( Animation cAnime, string strAnimeName, float fTime = 0.0f, bool bForce = false )
	{
		AnimationState cAnimeState = EasyGetAnimationState( cAnime, strAnimeName );
		if( cAnimeState == null )
		{
			return false;
		}
		if( cAnimeState.enabled && !bForce )
		{
			return false;
		}
		cAnimeState.time = fTime;
		return cAnime.Play( cAnimeState.name );
	}

	/// <summary>
	/// アニメーションを終了させる.
	/// </summary>
	public static bool EasyEndAnime( Animation cAnime, string strAnimeName, bool bForce = true )
	{
		AnimationState cAnimeState = EasyGetAnimationState( cAnime, strAnimeName );
		if( cAnimeState == null )
		{
			return true;
		}
		if( !cAnimeState.enabled )
		{
			return false;
		}
		if( cAnimeState.length > cAnimeState.time )
		{
			if( bForce )
			{
				cAnimeState.time = cAnimeState.length;
				return true;
			}
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// アニメーションを終了させているか
	/// </summary>
	public static bool EasyCheckEndAnime( Animation cAnime, string strAnimeName )
	{
		AnimationState cAnimeState = EasyGetAnimationState( cAnime, strAnimeName );
		if( cAnimeState == null )
		{
			return true;
		}
		if( !cAnimeState.enabled )
		{
			return true;
		}
		if( cAnimeState.length > cAnimeState.time )
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// アニメーション情報を取得する.
	/// </summary>
	public static AnimationState EasyGetAnimationState( Animation cAnime, string strAnimeName )
	{
		if( cAnime == null )
		{
			return null;
		}
		foreach( AnimationState cEnm in cAnime )
		{
			if( cEnm.name.Contains( strAnimeName ) )
			{
				return cEnm;
			}
		}
		return null;
	}

	/// <summary>
	/// オブジェクト検索.
	/// </summary>
	public static GameObject EasyGameObjectFindAll( GameObject cObj, string strName )
	{
		if( cObj == null )
		{
			return null;
		}
		GameObject cRetObj = null;
		foreach( Transform cEnm in cObj.transform )
		{
			if( cEnm.name == strName )
			{
				return cEnm.gameObject;
			}
			cRetObj = EasyGameObjectFindAll( cEnm.gameObject, strName );
			if( cRetObj != null )
			{
				return cRetObj;
			}
		}
		return null;
	}
	/// <summary>
	/// 絶対時刻のUnixTimeを文字列に変換する.
	/// </summary>
	public static string Conv_UnixTime_To_Text( long nTime )
	{
		string strRet = null;
		const long OVER_TIME = 10000000000;
		if( nTime >= OVER_TIME )
		{
			DBGScrLog.DrawError( string.Format( "Conv_RemainTime_To_Text: OverTime[{0}]", nTime ) );
			return "[ERROR]";
		}
		DateTime cTime = new DateTime( nTime * TimeSpan.TicksPerSecond + ServerTimeControl.UNIX_EPOCH.Ticks, DateTimeKind.Utc );
		//サーバーから受け取るUTCに日本時間へのオフセットを加算
		cTime = cTime.AddHours(9);
		strRet = string.Format( "{0:D4}/{1:D2}/{2:D2} {3:D2}:{4:D2}", cTime.Year, cTime.Month, cTime.Day, cTime.Hour, cTime.Minute );
		return strRet;
	}
	/// <summary>
	/// 残り時間UnixTimeを文字列に変換する.
	/// </summary>
	public static string Conv_RemainTime_To_Text( long nTime )
	{
		string strRet = GameText.EasyGetText( EGAMETEXT.GIFTBOX_TIME_LIMIT_TIME );
		bool bFlag = false;
		DateTime cTime;
		const long OVER_TIME = 10000000000;
		if( nTime >= OVER_TIME )
		{
			DBGScrLog.DrawError( string.Format( "Conv_RemainTime_To_Text: OverTime[{0}]", nTime ) );
			cTime = new DateTime();
		}
		else
		{
			cTime = new DateTime( nTime * TimeSpan.TicksPerSecond + ServerTimeControl.UNIX_EPOCH.Ticks, DateTimeKind.Utc );
			cTime = cTime.AddYears( -1969 );
		}

		if( cTime.Year - 1 > 0 )
		{
			strRet = GameTextUtil.ConvTextTag( strRet, "<year>", " " + (cTime.Year - 1).ToString() + " 年" );
			bFlag = true;
		}
		strRet = GameTextUtil.ConvTextTag( strRet, "<year>", string.Empty );

		if( cTime.Month - 1 > 0 )
		{
			strRet = GameTextUtil.ConvTextTag( strRet, "<month>", " " + (cTime.Month - 1).ToString() + " ヶ月" );
			bFlag = true;
		}
		strRet = GameTextUtil.ConvTextTag( strRet, "<month>", string.Empty );

		if( cTime.Day - 1 > 0 )
		{
			strRet = GameTextUtil.ConvTextTag( strRet, "<day>", " " + (cTime.Day - 1).ToString() + " 日" );
			bFlag = true;
		}
		strRet = GameTextUtil.ConvTextTag( strRet, "<day>", string.Empty );

		if( cTime.Hour > 0 )
		{
			strRet = GameTextUtil.ConvTextTag( strRet, "<hour>", " " + cTime.Hour.ToString() + " 時間" );
			bFlag = true;
		}
		strRet = GameTextUtil.ConvTextTag( strRet, "<hour>", string.Empty );

		if( !bFlag )
		{
			if( cTime.Minute > 0 )
			{
				strRet = GameTextUtil.ConvTextTag( strRet, "<minute>", " " + cTime.Minute.ToString() + " 分" );
				bFlag = true;
			}
		}

		if( !bFlag )
		{
			strRet = GameText.EasyGetText( EGAMETEXT.GIFTBOX_TIME_LIMIT_LITTLE );
		}
		else
		{
			strRet = GameTextUtil.ConvTextTag( strRet, "<minute>", string.Empty );
		}


		return strRet;
	}
}

#endif
