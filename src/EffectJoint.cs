/*
 * Maps a skeleton format and an attach point to a slash-separated bone hierarchy path. The BONE_
 * constants select a row of astrName, the EFJOINT_ constants select a column, and GetJointName
 * performs the lookup with bounds checks.
 */
using UnityEngine;


//エフェクト情報クラス
public class EffectJoint
{
	/// <summary>
	/// EFJOINT values are column indices into astrName. Columns 0, 1 and 2 are empty in every row,
	/// so character and weapon attach points have no bone path here.
	/// </summary>
	public const int	EFJOINT_CHARA		= 1;	//キャラ
	public const int	EFJOINT_WEAPON		= 2;	//武器
	
	public const int	EFJOINT_MAIN		= 3;	//主軸
	public const int	EFJOINT_HEAD		= 4;	//頭
	public const int	EFJOINT_HAND_R		= 5;	//右手
	public const int	EFJOINT_HAND_L		= 6;	//左手
	public const int	EFJOINT_FOOT_R		= 7;	//右足
	public const int	EFJOINT_FOOT_L		= 8;	//左足
	public const int	EFJOINT_TAIL		= 9;	//尻尾
	
	/// <summary>
	/// EFJOINT_MAX matches astrName's 10 columns; columns 3 through 9 hold main, head, right hand,
	/// left hand, right foot, left foot and tail in that order.
	/// </summary>
	public const int	EFJOINT_MAX			= 10;	//エフェクトのアタッチ位置選択肢
	
	
	/// <summary>
	/// BONE values are row indices into astrName. Row 0 is all empty and rows 1 through 8 follow
	/// these constants in order.
	/// </summary>
	public const int	BONE_HMN			= 1;	//現在使用不可
	public const int	BONE_CLU			= 2;	//現在使用不可
	public const int	BONE_OCT			= 3;	//ランゴスタ
	public const int	BONE_SA01			= 4;	//ラプトル
	public const int	BONE_TWO			= 5;	//ツヴァイ	
	public const int	BONE_ZAK			= 6;	//キャラクターのボーン形式
	public const int	BONE_SNE			= 7;	//スネーク
	public const int	BONE_SA03			= 8;	//龍
	/// <summary>
	/// BONE_MAX matches astrName's 9 rows; adding a skeleton format means adding a row of 10
	/// entries and keeping this value in step.
	/// </summary>
	public const int	BONE_MAX			= 9;   	//エフェクトのアタッチ位置に登録しているボーン形式の最大数
	
	
	
	//位置情報
	//骨格ファイルによって階層が異なるので、参照するファイルが変更された場合は下記の配列を変更する必要が在ります
	public static string[,]		astrName =
	{
		{string.Empty,	string.Empty,	string.Empty,	string.Empty,																					        string.Empty,														string.Empty,																		string.Empty,											string.Empty,											string.Empty,	string.Empty},
		{string.Empty,	string.Empty,	string.Empty,	"move/mn_c_main",																							    "move/mn_c_main",													"move/mn_c_main/mn_c_spine_01/mn_c_spine_02/mn_r_collar/mn_r_shoulder/mn_r_elbow/mn_r_wrist/wp_r_wrist",	"move/mn_c_main/mn_c_spine_01/mn_c_spine_02/mn_l_collar/mn_l_shoulder/mn_l_elbow/mn_l_wrist/wp_l_wrist", "move/mn_c_main/mn_r_hip/mn_r_knee/mn_r_ankle",	"move/mn_c_main/mn_l_hip/mn_l_knee/mn_l_ankle",	"move/mn_c_main"},
		{string.Empty,	string.Empty,	string.Empty,	"move/mn_c_main",																						        "move/mn_c_main",													"move/mn_c_main/mn_r_shoulder/mn_r_elbow/mn_r_wrist/mn_r_f1_1",																		"move/mn_c_main/mn_l_shoulder/mn_l_elbow/mn_l_wrist/mn_l_f1_1",			"move/mn_c_main/mn_r_hip/mn_r_knee",	"move/mn_c_main/mn_l_hip/mn_l_knee",	"move/mn_c_main"},
		{string.Empty,	string.Empty,	string.Empty,	"move/mn_c_main",																						        "move/mn_c_main",													"move/mn_c_main/mn_r_shoulder/mn_r_elbow/mn_r_wrist",																				"move/mn_c_main/mn_l_shoulder/mn_l_elbow/mn_l_wrist",					"move/mn_c_main/mn_r_hip_f/mn_r_knee_f","move/mn_c_main/mn_l_hip_f/mn_l_knee_f","move/mn_c_main"},
		{string.Empty,	string.Empty,	string.Empty,	"move/mn_c_main",																						        "move/mn_c_main/mn_c_head",											"move/mn_c_main/mn_c_head/mn_r_shoulder/mn_r_elbow",																				"move/mn_c_main/mn_c_head/mn_l_shoulder/mn_l_elbow",					"move/mn_c_main/mn_r_hip/mn_r_knee/mn_r_ankle",	"move/mn_c_main/mn_l_hip/mn_l_knee/mn_l_ankle",	"move/mn_c_main/mn_c_tail"},
		{string.Empty,	string.Empty,	string.Empty,	"move/mn_c_main",																		        		"move/mn_c_main/mn_c_head",											"move/mn_c_main",																							        "move/mn_c_main",					                        "move/mn_c_main/mn_r_ankle",	"move/mn_c_main/mn_l_ankle",	"move/mn_c_main"},
		{string.Empty,	string.Empty,	string.Empty,	"move/mn_c_main",																		        		"move/mn_c_main/mn_c_head",											"move/mn_c_main",																							        "move/mn_c_main",					                        "move/mn_c_main",	"move/mn_c_main",	"move/mn_c_main/mn_c_body/mn_c_tail"},
      	{string.Empty,	string.Empty,	string.Empty,	"move/mn_c_main",																			   		"move/mn_c_main/mn_c_head",											"move/mn_c_main",																							        "move/mn_c_main",					                        "move/mn_c_main",	"move/mn_c_main",	"move/mn_c_main/mn_c_tail_01/mn_c_tail_02/mn_c_tail_03/mn_c_tail_04"},
      	{string.Empty,	string.Empty,	string.Empty,	"move/mn_c_main",																			   		"move/mn_c_main/mn_c_chest/mn_c_head",								"move/mn_c_main/mn_c_chest/mn_r_shoulder/mn_r_elbow",																				"move/mn_c_main/mn_c_chest/mn_l_shoulder/mn_l_elbow",					"move/mn_c_main",					        "move/mn_c_main",	"move/mn_c_main/mn_c_waist/mn_c_hip/mn_c_tail"},
	};
	
	//指定ボーン形式、指定アタッチ位置IDに対し、ボーンのパスを返す
	//配置されていなければnullが返る
	public static string	GetJointName(int nBoneType, int nJointID )
	{
		// Bounds come from the array itself, and only out-of-range indices return null; an
		// in-range unset cell returns string.Empty. Example: BONE_SA01 with EFJOINT_TAIL returns
		// "move/mn_c_main/mn_c_tail".
		if( (nBoneType >= 0 && nBoneType < astrName.GetLength(0) ) &&
			(nJointID >= 0 && nJointID < astrName.GetLength(1) ))
		{
			return	astrName[nBoneType, nJointID];
		}
		return	null;
	}
		
}
