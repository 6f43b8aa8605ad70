/*
 * Holds the state that the player, NPCs and other character kinds share: a position kept in step
 * with a Unity GameObject, combat stats loaded from a CharaParamData record, a CharaMotion that
 * drives animation, a damage tint and one timed status condition. Setup is expected in this order:
 * SetGameObject caches the joints, renderer and position, then SetMasterParam runs InitParam,
 * InitColor, InitMotion, InitAttachTrans, InitAttackBall and InitFallBall, and StartBase resets
 * the per-run flags. A hit starts in one of the CalcAttack overloads, which turns stats,
 * attributes and skills into an integer damage with a random 90–100% spread and writes the
 * target's damage colour and damage UI type. CalcDamage on the target then applies that damage to
 * life, sets the dead status, shows the number and plays a sound chosen from the stored UI type.
 * UpdateAttackTime, UpdateColor, UpdateAction and UpdateDelete are per-frame steps that advance
 * their timers by GlobalParam.s_DeltaTime.
 */
using UnityEngine;

//========================================================================
//--------------------------------------------------------------------
//*class	CharaBase
//--------------------------------------------------------------------
/// <summary>
///キャラ定義
/// </summary>
//class CharaBase
//--------------------------------------------------------------------
//========================================================================
public class CharaBase
{
//**********************************************************************
//パブリック変数
//**********************************************************************
public Vector3				m_vPos = GlobalParam.vZero;

/// <summary>
/// Forwards to CharaMotion. It returns 0 before InitMotion has created the motion object or after
/// ResetMember has cleared it.
/// </summary>
public int GetMotionDownFlag()
{
	if (m_cCharaMotion != null)
	{
		return m_cCharaMotion.GetMotionDownFlag();
	}

	return 0;
}

/// <summary>
/// SetGameObject looks these paths up under the root transform with Transform.Find, so
/// "move/mn_c_main" is reached through the child "move". A missing joint leaves the cached
/// Transform null.
/// </summary>
public const string c_strJointMain = "move/mn_c_main";
public const string c_strJointMove = "move";
public const string c_strJointTr = "tr";

/// <summary>
/// CalcDamage sets eDEAD when life reaches 0, and CalcBom and CalcObjectDamage set eDAMAGE if the
/// character is still alive. StartBase puts it back to eIDLE.
/// </summary>
protected ECHARA_STATUS		m_eStatus;
protected ECHARA_TYPE		m_eType;
/// <summary>
/// SetLife keeps this between 0 and m_nLifeMax. InitParam fills it to the maximum.
/// </summary>
protected int				m_nLife;
protected int				m_nLifeMax;
protected int				m_nAttack;
protected int				m_nDefense;
protected int				m_nAttribute;
protected int				m_nWeight;
/// <summary>
/// Set by SetCharaListID. It only means something while the character is stored in the list of all
/// characters.
/// </summary>
protected int				m_nCharaListID;
protected int				m_nSkillAttackTytpe;
protected bool				m_bFall;
/// <summary>
/// Latch that makes PlayFallSound fire once. StartBase clears it.
/// </summary>
protected bool				m_bFallSound;
protected int				m_nMotionType;
/// <summary>
/// Counts down in UpdateAttackTime. A value above 500 switches to a stepped mode paced by
/// m_fQuickAttack.
/// </summary>
protected float				m_fAttackTime;
protected float				m_fQuickAttack;
/// <summary>
/// Knockback or push vector written by CalcBom, CalcObjectDamage and SetForceMove. StartBase clears
/// it to zero.
/// </summary>
protected Vector3	m_vForceMove = GlobalParam.vZero;
/// <summary>
/// Picked at random in InitParam and applied as a uniform localScale.
/// </summary>
protected float				m_fScale = 1;
protected Vector3	m_vKnockBackDir = GlobalParam.vZero;
/// <summary>
/// The type of the last attack received while alive. PlayDamageSE falls back to it when it is
/// called with eNON.
/// </summary>
protected ECHARA_ATTACKTYPE	m_eLastAttackType;
/// <summary>
/// Squared XZ distance to the player, refreshed by UpdateDistance on each UpdateAction. Any
/// threshold compared with it must be squared too, so a range of 3 units means a value of 9.
/// </summary>
public float				m_fPlayerDistance;
protected EAISTATETYPE_TYPE	m_eAIType;

/// <summary>
/// These are plain int codes, separate from the ECHARA_TYPE enum that m_eType holds.
/// </summary>
public const int			c_nTypePlayer	= 0;
public const int			c_nTypeShop		= 2;
public const int			c_nTypeSoldier	= 3;
public const int			c_nTypeNPC		= 1;

protected CharaParamData	m_cParamDB;
protected CharaMotion 		m_cCharaMotion;
protected GameObject		m_cGameObject;
protected SkinnedMeshRenderer m_cSkinMeshRenderer;
/// <summary>
/// RGBA tint that UpdateDamageColor writes into "_AmbColor" during the hit flash. CalcAttack sets
/// it on the target from the attacker's attribute colour, and ResetDamageColor puts it back to
/// GlobalParam.vOne4.
/// </summary>
protected Vector4 m_vDamageColor = GlobalParam.vOne4;
/// <summary>
/// Holds the flash timer, flash colour and flash status. InitColor resets it and SetColorStatus
/// restarts it.
/// </summary>
protected CharaColor		m_sColor = CharaColor.s_sInit;
protected CharaCondition	m_sCondition = CharaCondition.s_sInit;
/// <summary>
/// ResetMember drops this reference.
/// </summary>
protected DropItemInfo		m_cDropItem;

/// <summary>
/// Joints cached by SetGameObject. Any of them is null when its path is missing from the model.
/// </summary>
public Transform			m_cMainTrans;
public Transform			m_cMoveTrans;
public Transform			m_cTrTrans;
 
//**********************************************************************
//プライベート変数
//**********************************************************************
protected bool	m_bSkip;		//スキップ処理
protected bool		m_bQuestTarget;			//クエストターゲットになっているか
protected bool m_bDeleteFlag;//!<削除フラグ

protected bool m_bDrawFlag = true;//描画制御
/// <summary>
/// While this is positive, CalcDamage, CalcBom and CalcObjectDamage return without any effect.
/// Nothing in this class changes it.
/// </summary>
protected float	m_fNoDamage;
/// <summary>
/// Instance made once by InitAttackBall. It stays parked at CharaDefine.LOST_POS until
/// StartAttackBall uses it through m_cObjectAttack.
/// </summary>
protected GameObject m_cAttackBall;//!<攻撃用のボール
protected ObjectAttack m_cObjectAttack;

/// <summary>
/// Three instances are created only for boss characters with the CONTROL action type; otherwise
/// this stays null. StartFallBall uses them in turn through m_nFallBallCnt.
/// </summary>
protected GameObject[] m_acFallBall;
protected CharaObjectFall[] m_acObjectFall;
protected int		m_nFallBallCnt;//!<次に使用するボールの番号

/// <summary>
/// Slots indexed by EffectJoint IDs. InitAttachTrans fills indices from 1 up to
/// EffectJoint.EFJOINT_MAX - 1, so slot 0 is never set here.
/// </summary>
protected Transform[] m_acAttachTrans = new Transform[10];

/// <summary>
/// SetGuradAction sets this to 3 seconds and UpdateGuardAction counts it down. While it is
/// positive, every CalcAttack overload called on this instance returns 1.
/// </summary>
protected float m_fGuardTime;//!<ガードしている時間

/// <summary>
/// Motion whose condition chance and condition ID CheckConditionAttack applies to a character this
/// one hits.
/// </summary>
protected MotionData	m_cConditionAttack;//!<付与する効果のチェック

/// <summary>
/// Chosen by SetDamageUIType. CalcDamage reads it for the damage-number style and PlayDamageSE
/// reads it to pick a sound.
/// </summary>
protected UIDamageAnimType	m_eDamageUIType;
/// <summary>
/// PlayDamageSE plays this for a normal hit whose attack type is ePLAYER. It is not assigned in
/// this class.
/// </summary>
protected SoundLabel.SE		m_eDamageSE;
protected SoundLabel.SE		m_eDamageStrongSE;

//**********************************************************************
//パブリック関数
//**********************************************************************

//===========================================================================
// <summary>汎用定義更新(全キャラ更新するための配列に登録するのはオススメしません)</summary>
// <param name="nState">キャラステータス(CharaDefine ECHARA_STATUS参照)</param>
// <returns>無し</returns>
//===========================================================================
public void				UpdatePos()
{
	// Pulls the position back from the transform after something outside this class has moved the
	// object. Without a GameObject, m_vPos is left as it is.
	if (m_cGameObject != null)
	{
		m_vPos = m_cGameObject.transform.position;
	}
}

//===========================================================================
// <summary>位置設定</summary>
// <param name="vPos">位置</param>
// <returns>無し</returns>
//===========================================================================
public void				SetPos( ref Vector3 vPos )
{
	// Exact component comparison. The transform is only written when the position really changes.
	if ((m_vPos.x != vPos.x) || (m_vPos.z != vPos.z) || (m_vPos.y != vPos.y))
	{
		m_vPos = vPos;

		if( m_cGameObject != null )
		{
			m_cGameObject.transform.position = m_vPos;
		}
	}
}

//===========================================================================
// <summary>位置の加算を行う関数</summary>
// <param name="vPos">移動する位置</param>
// <returns>モデルを移動後</returns>
//===========================================================================
public virtual void AddPos( ref Vector3 vAdd )
{
	// A zero vector skips both the sum and the transform write. UpdateCharaControllerMoveStop does
	// the same sum without this check.
	if ((vAdd.x != 0f) || (vAdd.z != 0) || (vAdd.y != 0f))
	{
		m_vPos += vAdd;

		if( m_cGameObject != null )
		{
			m_cGameObject.transform.position = m_vPos;
		}
	}
}

//===========================================================================
// <summary>ゲームオブジェクト設定</summary>
// <param name="cGameObject">ゲーム上のオブジェクト</param>
// <returns>無し</returns>
//===========================================================================
public void				SetGameObject( GameObject cGameObject )
{
	// Passing null clears only m_cGameObject. The cached joints and renderer keep pointing at the
	// previous object.
	m_cGameObject = cGameObject;
	if( cGameObject != null )
	{
		// Call this before SetMasterParam. InitParam scales the object, and InitColor and
		// InitAttachTrans need the renderer and bones that are cached here.
		m_cMainTrans = cGameObject.transform.Find( c_strJointMain );
		m_cMoveTrans = cGameObject.transform.Find( c_strJointMove );
		m_cTrTrans = cGameObject.transform.Find( c_strJointTr );

		m_vPos = m_cGameObject.transform.position;
		// GetComponentInChildren also searches the root itself. Only this first
		// SkinnedMeshRenderer is tinted and toggled by the rest of the class.
		m_cSkinMeshRenderer = cGameObject.GetComponentInChildren<SkinnedMeshRenderer>();
	}
}

//===========================================================================
// <summary>すべてのキャラリストに格納されているときのインデックスを設定</summary>
// <param name="nListIndex">リストに格納しているときだけ使う</param>
// <returns>なし</returns>
//===========================================================================
public void				SetCharaListID( int nListIndex )
{
	m_nCharaListID = nListIndex;
}

//===========================================================================
// <summary>マスターデータ設定</summary>
// <param name="cParamDB">マスターデータ</param>
// <returns>無し</returns>
//===========================================================================
public void				SetMasterParam( CharaParamData cParamDB )
{
	// Initialization order matters. InitParam needs m_cParamDB, InitColor needs the renderer, and
	// InitAttachTrans reads m_cParamDB.GetBoneType() without a null check, so cParamDB must not be
	// null here.
	m_cParamDB = cParamDB;
	InitParam();
	InitColor();
	InitMotion();
	InitAttachTrans();
	InitAttackBall();
	InitFallBall();
}

//===========================================================================
// <summary>ゲームメンバー等の停止やプレハブからのゲームオブジェクトの削除後に行う初期化処理</summary>
// <returns>無</returns>
//===========================================================================
public virtual void		ResetMember()
{
	// The motion resets itself before the reference is dropped. Afterwards, motion-based calls
	// return defaults or log an assertion, and the next SetMasterParam builds a new CharaMotion.
	// The attack ball and fall balls are kept, so their Init methods skip recreating them.
	if( m_cCharaMotion != null ) 	{ m_cCharaMotion.ResetMember();	}

	m_cParamDB = null;
	m_cCharaMotion = null;
	m_cGameObject = null;
	m_cDropItem = null;
}

//===========================================================================
// <summary>味方キャラ等、同じマスターデータを持つキャラからマスターデータを取得</summary>
// <returns>マスターデータ</returns>
//===========================================================================
public CharaParamData	GetMasterParam()
{
	return m_cParamDB;
}

//===========================================================================
// <summary>キャラのIDを取得(敵の判定等に使用)</summary>
// <returns>ID</returns>
//===========================================================================
public int				GetParamID()
{
	// Returns 0 when no master data is set.
	if( m_cParamDB != null )
	{
		return m_cParamDB.ID;
	}
	return 0;
}

//===========================================================================
// <summary>クエストターゲットか通知</summary>
// <returns>クエストターゲットかどうか</returns>
//===========================================================================
public void			SetQuestTarget( bool bFlag )
{
	m_bQuestTarget = bFlag;
}

//===========================================================================
// <summary>クエストターゲットか通知</summary>
// <returns>クエストターゲットかどうか</returns>
//===========================================================================
public bool			GetQuestTarget()
{
	return m_bQuestTarget;
}

//===========================================================================
// <summary>スケールを取得</summary>
// <returns>スケール</returns>
//===========================================================================
public float			GetScale()
{
	return m_fScale;
}

//===========================================================================
// <summary>描画オブジェクトを取得</summary>
// <returns>SkinnedMeshRendererObj</returns>
//===========================================================================
public virtual SkinnedMeshRenderer				GetRenderer()
{
	return m_cSkinMeshRenderer;
}

//===========================================================================
// <summary>共通の内容の処理</summary>
// <returns>無し</returns>
//===========================================================================
public void		StartBase( ECHARA_TYPE eType )
{
	// Resets per-run state only. Life, stats and scale come from InitParam, not from here.
	m_eStatus = ECHARA_STATUS.eIDLE;
	m_eType		= eType;
	m_vForceMove = GlobalParam.vZero;
	m_fAttackTime = 0;
	m_fQuickAttack = 0;
	m_bFallSound = false;//落下音を鳴らしたかどうか
	m_bSkip = false;
	m_bDeleteFlag = false;
	m_bDrawFlag = true;

	// InitColor clears the hit flash, and InitCondition removes any running condition along with
	// its effect.
	InitColor();

	InitCondition();
}

//===========================================================================
// <summary>共通の内容の初期化処理</summary>
// <returns>無し</returns>
//===========================================================================
public void		InitParam()
{
	if( m_cParamDB != null )
	{
		// Every character starts at full life when master data is applied.
		m_nLifeMax			= m_cParamDB.GetLife();
		m_nLife				= m_nLifeMax;
		m_nAttack			= m_cParamDB.GetAttack();
		m_nDefense			= m_cParamDB.GetDefense();
		m_nMotionType		= m_cParamDB.GetActionType();
		m_eAIType			= (EAISTATETYPE_TYPE)m_cParamDB.GetAIType();
		m_nAttribute		= m_cParamDB.GetAttribute();
		m_nWeight			= m_cParamDB.GetWeight();

		// The knockback direction is kept flat on the XZ plane.
		m_vKnockBackDir.x	= m_cParamDB.GetKnockBackDirX();
		m_vKnockBackDir.y	= 0;
		m_vKnockBackDir.z	= m_cParamDB.GetKnockBackDirZ();

		// Each instance gets its own scale from the master range. For example, GetScale 0.9 and
		// GetScaleLarge 1.1 give any size between the two.
		m_fScale = Random.Range( m_cParamDB.GetScale(), m_cParamDB.GetScaleLarge() ); //パラメータ設定

		// Hook that is empty in this class. It runs after the scale is chosen and before the scale
		// is applied.
		InitPlayerOffset();

		// If SetGameObject comes later, the chosen scale stays only in m_fScale and is never
		// applied to the object.
		if (m_cGameObject != null)
		{
			var vScale = new Vector3();
			vScale.x = vScale.y = vScale.z = m_fScale;
			m_cGameObject.transform.localScale = vScale;
		}
	}
}

//===========================================================================
// <summary>ダメージの初期化処理</summary>
// <returns>無し</returns>
//===========================================================================
public void		InitColor()
{
	// Clears the flash state, so UpdateColor stops running the damage flash until SetColorStatus
	// sets eDAMAGE again.
	m_sColor.m_fTime = 0.0f;
	m_sColor.m_vColor = GlobalParam.vZero;
	m_sColor.m_eStatus = ECHARA_COLOR.eNON;

	SkinnedMeshRenderer cSkin = GetRenderer();
	if( cSkin != null )
	{
		//影の色を設定
		Color color = Color.black;

		MapManager cMapManager = MapManager.s_cInstance;
		if (cMapManager != null)
		{
			cMapManager.GetCharacterShadowColor(out color);
		}

		int ncnt = cSkin.sharedMaterials.Length;
		for( int i=0;i<ncnt;i++ )
		{
			cSkin.sharedMaterials[i].SetColor( "_SahdowColor", color );
		}
	}
}

//===========================================================================
// <summary>状態異常の初期化処理</summary>
// <returns>無し</returns>
//===========================================================================
public void		InitCondition()
{
	// An effect handle of 0 means no effect is playing. Any other handle is deleted before the
	// condition fields are cleared.
	if (m_sCondition.m_nEffectPlay != 0)
	{
		//エフェクトを削除する
		EffectManager.EasyDeleteTrace(m_sCondition.m_nEffectPlay);
	}

	m_sCondition.m_cConditionData		= null;

	m_sCondition.m_fTime				= 0.0f;
	m_sCondition.m_fDisTime				= 0.0f;
	m_sCondition.m_nEffectPlay			= 0;
	m_sCondition.m_nActionID			= 0;
}

//===========================================================================
// <summary>モーションの初期化処理</summary>
// <returns>無し</returns>
//===========================================================================
void InitMotion()
{
	// The CharaMotion is created once and reused. Init(this) runs on every call so the motion
	// binds to the current parameters.
	if (m_cCharaMotion == null)
	{
		m_cCharaMotion = new CharaMotion();
	}

	if (m_cCharaMotion != null)
	{
		m_cCharaMotion.Init(this);
	}
}

//===========================================================================
// <summary>プレイヤーの時だけ対応してくれる初期化処理</summary>
// <returns>無し</returns>
//===========================================================================
public virtual void		InitPlayerOffset()
{
}


//===========================================================================
// <summary>キャラの種類を取得</summary>
// <param name>なし</param>
// <returns>キャラの種類</returns>
//===========================================================================
public ECHARA_TYPE GetCharaType()
{
	return m_eType;
}

///////////////////////////
////ステータスの処理
///////////////////////////
//===========================================================================
// <summary>ステータス取得</summary>
// <param name>なし</param>
// <returns>ステータス</returns>
//===========================================================================
public ECHARA_STATUS	GetStatus()
{
	return m_eStatus;
}

//===========================================================================
// <summary>ステータス設定</summary>
// <param name="eStatus">ステータス</param>
// <returns></returns>
//===========================================================================
public virtual void		SetStatus( ECHARA_STATUS eStatus )
{
	m_eStatus = eStatus;
}

///////////////////////////
////ライフの処理
///////////////////////////
//===========================================================================
// <summary>ライフ取得</summary>
// <param name>なし</param>
// <returns></returns>
//===========================================================================
public int				GetLife()
{
	return m_nLife;
}

//===========================================================================
// <summary>ライフ設定</summary>
// <param name="nLife">ライフ</param>
// <returns></returns>
//===========================================================================
public void				SetLife( int nLife )
{
	m_nLife = nLife;
	// UtilMath.ClipValue bounds life to 0..m_nLifeMax. SetLifeMax does not re-clip the current
	// life.
	UtilMath.ClipValue( ref m_nLife, 0, m_nLifeMax );
}

//===========================================================================
// <summary>ライフ取得</summary>
// <param name>なし</param>
// <returns></returns>
//===========================================================================
public int				GetLifeMax()
{
	return m_nLifeMax;
}

//===========================================================================
// <summary>ライフ設定</summary>
// <param name="nLife">ライフ</param>
// <returns></returns>
//===========================================================================
public void				SetLifeMax( int nLife )
{
	m_nLifeMax = nLife;
	// The upper bound is 99999. SetAttack and SetDefense use the same bound.
	UtilMath.ClipValue( ref m_nLifeMax, 0, 99999 );
}

///////////////////////////
////攻撃力の処理
///////////////////////////
//===========================================================================
// <summary>攻撃力取得</summary>
// <param name>なし</param>
// <returns>攻撃力</returns>
//===========================================================================
public virtual int		GetAttack()
{
	return m_nAttack;
}

//===========================================================================
// <summary>攻撃力設定</summary>
// <param name="nAttack">攻撃力力</param>
// <returns></returns>
//===========================================================================
public void				SetAttack( int nAttack )
{
	m_nAttack = nAttack;
	UtilMath.ClipValue( ref m_nAttack, 0, 99999 );
}

///////////////////////////
////防御力の処理
///////////////////////////
//===========================================================================
// <summary>防御力取得</summary>
// <param name>なし</param>
// <returns>防御力</returns>
//===========================================================================
public int				GetDefense()
{
	return m_nDefense;
}

//===========================================================================
// <summary>防御力設定</summary>
// <param name="nDeffense">防御力</param>
// <returns></returns>
//===========================================================================
public void				SetDefense( int nDeffense )
{
	m_nDefense = nDeffense;
	UtilMath.ClipValue( ref m_nDefense, 0, 99999 );
}

///////////////////////////
////攻撃力の処理
///////////////////////////
//===========================================================================
// <summary>アクティブスキル倍率を取得</summary>
// <param name>なし</param>
// <returns>攻撃力</returns>
//===========================================================================
public virtual int		GetSkillPower()
{
	// The base class has no skill multiplier. Subclasses override this and the setter.
	return 0;
}

//===========================================================================
// <summary>アクティブスキル倍率を設定</summary>
// <param name="nAttack">攻撃力力</param>
// <returns></returns>
//===========================================================================
public virtual void		SetSkillPower( int nSkill )
{
}

///////////////////////////
////防御力の処理
///////////////////////////
//===========================================================================
// <summary>クリティカル率を取得</summary>
// <param name></param>
// <returns></returns>
//===========================================================================
public virtual int		GetCriticalPower()
{
	return 0;
}

//===========================================================================
// <summary>クリティカル率を設定</summary>
// <param name="nDeffense"></param>
// <returns></returns>
//===========================================================================
public virtual void		SetCriticalPower( int nCritical )
{
}

//===========================================================================
// <summary>ダメージ描画指定の初期化</summary>
// <param name>なし</param>
// <returns></returns>
//===========================================================================
public void				DefaultDamageUIType()
{
	m_eDamageUIType = UIDamageAnimType.EDAMAGE_NORMAL;
}

//===========================================================================
// <summary>ダメージ描画指定の設定</summary>
// <param name="fAttr">属性相性</param>
// <param name="bCritical">クリティカル</param>
// <returns></returns>
//===========================================================================
public void				SetDamageUIType(float fAttrScale, bool bCritical)
{
	// The sign of the attribute factor picks the style. For example, 0.5 gives a weak style, -0.3
	// a resist style and 0 the neutral style, and bCritical picks the critical variant of each.
	if (fAttrScale > 0)
	{
		m_eDamageUIType = (bCritical == false) ? UIDamageAnimType.EDAMAGE_NORMAL_WEAK : UIDamageAnimType.EDAMAGE_CRITICAL_WEAK;
	}
	else if(fAttrScale < 0)
	{
		m_eDamageUIType = (bCritical == false) ? UIDamageAnimType.EDAMAGE_NORMAL_RESIST : UIDamageAnimType.EDAMAGE_CRITICAL_RESIST;
	}
	else
	{
		m_eDamageUIType = (bCritical == false) ? UIDamageAnimType.EDAMAGE_NORMAL : UIDamageAnimType.EDAMAGE_CRITICAL;
	}
}

//===========================================================================
// <summary>ガード状態にする</summary>
// <param name>なし</param>
// <returns></returns>
//===========================================================================
public void SetGuradAction()
{
	//数秒間のダメージをゼロに押さえておく
	m_fGuardTime = 3;
}

//===========================================================================
// <summary>物理防御をしているか</summary>
// <param name>なし</param>
// <returns></returns>
//===========================================================================
public bool IsGuradAction()
{
	// Guard is active while the 3-second timer is still running.
	return 0 < m_fGuardTime;
}

//===========================================================================
// <summary>物理防御を処理</summary>
// <param name>なし</param>
// <returns></returns>
//===========================================================================
public void UpdateGuardAction()
{
	// Only UpdateAttackTime calls this, so the guard only runs out on frames where
	// UpdateAttackTime is called.
	m_fGuardTime -= GlobalParam.s_DeltaTime;
	if (m_fGuardTime < 0)
	{
		m_fGuardTime = 0;
	}
}

//===========================================================================
// <summary>攻撃時の与えるダメージを計算　必ずプレイヤーのキャラの場合に使用</summary>
// <param name="cAttackChara">攻撃するキャラ</param>
// <param name="cDamageChara">ダメージを与えるキャラ</param>
// <param name="cWeapon">武器のパラメータ</param>
// <returns></returns>
//===========================================================================
public int			CalcAttack( CharaBase cAttackChara, CharaBase cDamageChara, WeaponData cWeapon )
{
	//数秒間のダメージをゼロに押さえておく
	if (IsGuradAction())
	{
		// While guarding, the damage is always 1, whatever the inputs.
		return 1;
	}

	// Worked example with every scale at 1: attack 100 minus defense 30 gives 70. Weapon attack 50
	// with offset 2 gives a factor of 50*2*0.01 = 1, so fBase is 70. An attribute factor of 0.5
	// and a weapon attribute level of 5 give fAdd 40, so the total is 110 before the growth bonus
	// and the spread.
	float fWeaponAtk		= cWeapon.GetAttack();			//武器の攻撃力
	float fAttackBaseAtk	= cAttackChara.GetAttack();		//攻撃する側の攻撃力
	// Growth-based multiplier from GameParam, taken with the damaged character as argument.
	// Power-up kind 1 stacks the active-skill attack bonus on top of it.
	float fAttackScale = GameParam.GetScalePlayerGrowUpRealTime(0, cDamageChara);
	if (cAttackChara.IsPowerUpSkill())
	{
		if(cAttackChara.GetPowerUpSkillKind() == 1)
		{
			//攻撃強化
			fAttackScale *= GameParam.GetActiveSkillAttackUp();
		}
	}

	float fPlayerScale		= CharaUtil.GetPlayerAttackScale();
	fAttackBaseAtk			*= fAttackScale *fPlayerScale;
	float fWeaponAtkOffset	= cWeapon.GetAttackOffset();	//武器の攻撃力計算に影響する数値
	float fDamageBaseDef	= cDamageChara.m_nDefense;		//受ける側の防御力
	float fBaseDamage		= fAttackBaseAtk - fDamageBaseDef;
	// Defense at or above attack still leaves a base of 1, so the weapon and attribute terms keep
	// some effect.
	if( fBaseDamage < 1 )	{ fBaseDamage = 1; }
	float fBase				= fBaseDamage * ( fWeaponAtk * fWeaponAtkOffset * 0.01f );
	
	//属性による係数計算
	float fAttFix			= 0.0f;
	float fAttSkillComp		= 0.0f;
	// Without attribute data for the attacker, fAttFix stays 0 and the target's damage colour is
	// left unchanged.
	CharaAttrData cAttr		= CharaData.GetAttrData( cAttackChara.m_nAttribute );
	if( cAttr != null )
	{
		fAttFix			= cAttr.GetAttributeAvr( cDamageChara.m_nAttribute );

		//スキルにより属性の見え方を変える
		fAttSkillComp	= CharaUtil.GetPlayerSkillAttackAttr(cDamageChara.m_nAttribute);
		// The player's skills scale the attribute factor before it is used for the damage and for
		// the UI type.
		fAttFix			*= fAttSkillComp;


		// Written on the target, so the flash run by UpdateDamageColor takes the attacker's
		// attribute colour.
		cDamageChara.m_vDamageColor.x	= cAttr.Col[ 0 ];
		cDamageChara.m_vDamageColor.y	= cAttr.Col[ 1 ];
		cDamageChara.m_vDamageColor.z	= cAttr.Col[ 2 ];
		cDamageChara.m_vDamageColor.w	= 1.0f;
	}

	//武器の属性も影響
	float fWeaponAttrLevel = cWeapon.GetAttrLevel();

	// With a factor of 0, only the weapon attribute level is added. A negative factor takes part
	// of fBase away.
	float fAdd				= ( fBase * fAttFix ) + fWeaponAttrLevel;
	float fTotalDamage		= fBase + fAdd;

	//付けた方が戦闘してて楽しいので…
	float fAtk = GameParam.GetScalePlayerGrowUpRealTime(11, null);
	// A flat growth bonus added after the attribute step and before the random spread.
	fTotalDamage += fAtk;

	// The 0.9–1.0 spread is applied and the result is truncated toward zero.
	int nTotalDamage = CalcAttackOffset(fTotalDamage);
	//ダメージがない時は、当たったというニュアンスのための１ダメージ
	bool bCritical = false;
	if( nTotalDamage <= 0 )
	{
		nTotalDamage = 1;
	}
	//クリティカル
	if(cAttackChara == CharaManager.GetPlayerChara())
	{
		if(CharaPlayer.EasyCheckCritical())
		{
			nTotalDamage = (int)(nTotalDamage*1.5f);
			bCritical = true;
		}
	}
	// The target's damage style follows the skill-adjusted attribute factor and the critical
	// result.
	cDamageChara.SetDamageUIType(fAttFix, bCritical);

	return nTotalDamage;
}


//===========================================================================
// <summary>敵→プレイヤーのキャラ攻撃時の与えるダメージを計算</summary>
// <param name="cAttackChara">攻撃するキャラ</param>
// <param name="cDamageChara">ダメージを与えるキャラ</param>
// <returns></returns>
//===========================================================================
public int CalcAttack( CharaBase cAttackChara, CharaBase cDamageChara)
{
	//数秒間のダメージをゼロに押さえておく
	if (IsGuradAction())
	{
		return 1;
	}

	// Fixed weapon values make fBase half of the clamped base. For example, attack 80 against
	// defense 20 gives 60, then 30.
	float fWeaponAtk		= 50;								//武器の攻撃力
	float fAttackBaseAtk	= cAttackChara.GetAttack();			//攻撃する側の攻撃力

	float fPlayerScale		= 1;
	fAttackBaseAtk			*= fPlayerScale;
	float fWeaponAtkOffset  = 1;								//武器の攻撃力計算に影響する数値
	float fDamageBaseDef	= cDamageChara.m_nDefense;			//受ける側の防御力
	float fBaseDamage		= fAttackBaseAtk - fDamageBaseDef;	
	if( fBaseDamage < 1 )	{ fBaseDamage = 1; }
	float fBase				= fBaseDamage * ( fWeaponAtk * fWeaponAtkOffset * 0.01f );

	//属性による係数計算
	float fAttFix			= 0.0f;
	float fAttSkillComp		= 0.0f;
	CharaAttrData cAttr = CharaData.GetAttrData(cAttackChara.m_nAttribute);
	if (cAttr != null)
	{
		fAttFix = cAttr.GetAttributeAvr(cDamageChara.m_nAttribute);

		//プレイヤーの場合はスキルにより属性の見え方を変える
		if (cDamageChara.m_eType == ECHARA_TYPE.ePLAYER)
		{
			fAttSkillComp = CharaUtil.GetPlayerSkillDefenseAttr(cAttackChara.m_nAttribute);
			fAttFix *= fAttSkillComp;
		}

		cDamageChara.m_vDamageColor.x = cAttr.Col[0];
		cDamageChara.m_vDamageColor.y = cAttr.Col[1];
		cDamageChara.m_vDamageColor.z = cAttr.Col[2];
		cDamageChara.m_vDamageColor.w = 1.0f;
	}

	//武器の属性も影響
	float fWeaponAttrLevel = 0;

	float fAdd				= ( fBase * fAttFix ) + fWeaponAttrLevel;
	float fTotalDamage		= fBase + fAdd;

	int nTotalDamage = CalcAttackOffset( fTotalDamage );
	//ダメージがない時は、当たったというニュアンスのための１ダメージ
	if( nTotalDamage <= 0 )
	{
		nTotalDamage = 1;
	}
	// Enemy hits never count as critical.
	cDamageChara.SetDamageUIType(fAttFix, false);

	return nTotalDamage;
}

//===========================================================================
// <summary>敵専用の攻撃時の与えるダメージを計算</summary>
// <param name="cAttackChara">攻撃するキャラ</param>
// <returns></returns>
//===========================================================================
public int CalcAttack(CharaBase cAttackChara)
{
	//数秒間のダメージをゼロに押さえておく
	if (IsGuradAction())
	{
		return 1;
	}

	// Weapon 100 with offset 1 gives a factor of 1, defense is ignored and the attribute factor is
	// 0, so the total equals the attack. For example, attack 40 gives 36 to 40 after the spread.
	float fWeaponAtk = 100;								//武器の攻撃力
	float fAttackBaseAtk = cAttackChara.GetAttack();			//攻撃する側の攻撃力

	float fPlayerScale = 1;
	fAttackBaseAtk *= fPlayerScale;
	float fWeaponAtkOffset = 1;								//武器の攻撃力計算に影響する数値
	float fDamageBaseDef = 0;			//受ける側の防御力
	float fBaseDamage = fAttackBaseAtk - fDamageBaseDef;
	if (fBaseDamage < 1) { fBaseDamage = 1; }
	float fBase = fBaseDamage * (fWeaponAtk * fWeaponAtkOffset * 0.01f);

	//属性による係数計算
	float fAttFix = 0.0f;

	//武器の属性も影響
	float fWeaponAttrLevel = 0;

	float fAdd = (fBase * fAttFix) + fWeaponAttrLevel;
	float fTotalDamage = fBase + fAdd;

	int nTotalDamage = CalcAttackOffset(fTotalDamage);
	//ダメージがない時は、当たったというニュアンスのための１ダメージ
	if (nTotalDamage <= 0)
	{
		nTotalDamage = 1;
	}

	// With fAttFix at 0, this sets the normal style on this instance, not on any target.
	SetDamageUIType(fAttFix, false);

	return nTotalDamage;
}

//===========================================================================
// <summary>攻撃時の与えるダメージを計算</summary>
// <param name="cAttackChara">攻撃するキャラ</param>
// <param name="cDamageChara">ダメージを与えるキャラ</param>
// <param name="cWeapon">武器のパラメータ</param>
// <returns></returns>
//===========================================================================
public int			CalcAttack( ref SushiStallWeaponData cStallWeapon, int nWeaponLevel, CharaBase cDamageChara )
{
	//数秒間のダメージをゼロに押さえておく
	if (IsGuradAction())
	{
		return 1;
	}

	// Level-based stall weapon attack, halved. For example, 100 becomes 50.
	float fWeaponAtk = cStallWeapon.GetCalcAttack(nWeaponLevel);							//武器の攻撃力

	fWeaponAtk *= 0.5f;

	//属性による係数計算
	float fAttFix			= 1.0f;
	CharaAttrData cAttr		= CharaData.GetAttrData( cStallWeapon.Att );
	if( cAttr != null )
	{
		fAttFix			= cAttr.GetAttributeAvr( cDamageChara.m_nAttribute );

		cDamageChara.m_vDamageColor.x	= cAttr.Col[ 0 ];
		cDamageChara.m_vDamageColor.y	= cAttr.Col[ 1 ];
		cDamageChara.m_vDamageColor.z	= cAttr.Col[ 2 ];
		cDamageChara.m_vDamageColor.w	= 1.0f;
	}else{
		cDamageChara.ResetDamageColor();
	}

	// Worked example with factor 1 and defense 20: fBaseDamage 50, fAdd 50 + 5 = 55, total 50 + 55
	// - 2 = 103, then 92 to 103 after the spread.
	float fBaseDamage		= fWeaponAtk * fAttFix;

	//スキルには影響をあたえない
	float skillPower = 1.0f;

	float fAdd				= fBaseDamage + fBaseDamage * skillPower * 0.1f;

	float fDef				= cDamageChara.m_nDefense;							//防御力
	//武器とスキルの効果を強化したいので防御力の影響を少なくする
	if( fDef <= 0 )
	{ 
		fDef = 1;						
	}
	float fTotalDamage		= fWeaponAtk + (fAdd - (fDef*0.1f));

	int nTotalDamage = CalcAttackOffset( fTotalDamage );
	//ダメージがない時は、当たったというニュアンスのための１ダメージ
	if( nTotalDamage <= 0 )
	{
		nTotalDamage = 1;
	}
	// This is set on this instance, not on cDamageChara. With the default factor of 1 it picks the
	// weak style.
	SetDamageUIType( fAttFix, false );

	return nTotalDamage;
}

//===========================================================================
// <summary>攻撃時のダメージにブレを作る</summary>
// <param name=""></param>
// <returns></returns>
//===========================================================================
int CalcAttackOffset( float fTotalDamage )
{
	// Random.value lies in 0..1, so the factor lies in 0.9..1.0. The cast truncates, so 37.0
	// becomes 33 to 37. Callers raise results of 0 or less to 1.
	float fFix;
	
	//90　%〜100　%のダメージになるように
	fFix = 0.9f + UnityEngine.Random.value * 0.1f;

	return ( int )( fTotalDamage * fFix );
}


//===========================================================================
// <summary>時のダメージを計算</summary>
// <param name="nDamage">攻撃する側の与えるダメージ</param>
// <returns></returns>
//===========================================================================
public void				CalcDamage( int nDamage, ECHARA_ATTACKTYPE eAttackType )
{
	//数秒間のダメージをゼロに押さえておく
	if (0 < m_fNoDamage)
	{
		return;
	}
	// The smallest damage is 1 unless one of the player-only rules below lowers it to 0.
	int nMinDamage = 1;
	if( m_eType == ECHARA_TYPE.ePLAYER )
	{
		// Once the scene is cleared, the player takes no damage.
		if( SceneAction.IsClear() == true )
		{
			nDamage = 0;
			nMinDamage = 0;
		}

		//割合ダメージを与える
		if (GameParam.GetScalePlayerGrowUp(13) < 1)
		{
			float fDamageValue = nDamage;
			nDamage = (int)(fDamageValue * GameParam.GetScalePlayerGrowUp(13));
		}

		if( this.IsPowerUpSkill() )
		{
			// Power-up kind 2 multiplies the incoming damage by the active-skill defense factor.
			if(this.GetPowerUpSkillKind() == 2)
			{
				//防御力をUP
				nDamage = (int)(nDamage*GameParam.GetActiveSkillDefenseUp());
			}
		}

		//戦闘不能
		float fDefence = GameParam.GetScalePlayerGrowUpRealTime(12, null);
		// When this growth value is not 1, a lethal hit leaves 1 life. For example, life 30 and
		// damage 50 become damage 29.
		if (fDefence != 1.0f)
		{
			if (m_nLife - nDamage <= 0)
			{
				nDamage = m_nLife - 1;
				nMinDamage = 0;
			}
		}
	}

	// Player-type hits notify CharaUtil of a player hit.
	if( eAttackType == ECHARA_ATTACKTYPE.ePLAYER )
	{
		CharaUtil.SetPlayerHitAction();
	}

	// Once dead, the last attack type is frozen. PlayDamageSE uses it when it is given eNON.
	if (m_eStatus != ECHARA_STATUS.eDEAD)
	{
		m_eLastAttackType = eAttackType;
	}

	// The damage is bounded to nMinDamage..99999 before it is subtracted. SetLife then bounds life
	// at 0, so the equality check in IsDead works.
	UtilMath.ClipValue( ref nDamage, nMinDamage, 99999 );
	SetLife( m_nLife - nDamage );
	// Every applied hit restarts the 0.5-second damage flash.
	SetColorStatus( ECHARA_COLOR.eDAMAGE );
	if( m_nLife <= 0 )	{ m_eStatus = ECHARA_STATUS.eDEAD; }

	if (m_eType == ECHARA_TYPE.eNPC)
	{
		BattleUIManager.EnemyGaugeShow(this);
	}

	if ((m_eType == ECHARA_TYPE.ePLAYER) || (m_eType == ECHARA_TYPE.eNPC))
	{
		if (m_eType == ECHARA_TYPE.ePLAYER)
		{
			// The player's number always uses EDAMAGE_PLAYER. NPCs use the style stored by the
			// last SetDamageUIType call on them.
			GameParam.AddResultPlayerDamage( nDamage );
			BattleUIManager.DamageShow(nDamage, m_vPos, UIDamageAnimType.EDAMAGE_PLAYER);
		}
		else
		{
			BattleUIManager.DamageShow(nDamage, m_vPos, m_eDamageUIType);
		}

		//ダメージ時のみSE
		PlayDamageSE(eAttackType);
	}
}

//ダメージタイプ
public ECHARA_ATTACKTYPE GetAttackType()
{
	// Maps this character's own type to the attack type it deals. Any other type gives eNON.
	ECHARA_ATTACKTYPE eType = ECHARA_ATTACKTYPE.eNON;
	if (m_eType == ECHARA_TYPE.ePLAYER)
	{
		eType = ECHARA_ATTACKTYPE.ePLAYER;
	}
	else if (m_eType == ECHARA_TYPE.eSOLDIER)
	{
		eType = ECHARA_ATTACKTYPE.eSOLDIER;
	}
	else if (m_eType == ECHARA_TYPE.eNPC)
	{
		eType = ECHARA_ATTACKTYPE.eNPC;
	}

	return eType;
}

//===========================================================================
// <summary>Bomが命中</summary>
// <param name="rVec">ノックバック方向</param>
// <returns></returns>
//===========================================================================
public void				CalcBom( ref Vector3 rVec )
{
	// The blast is ignored during the no-damage window. Otherwise the push is stored first, the
	// tint goes back to white and fixed damage of 100 is applied.
	if (0 < m_fNoDamage)
	{
		return;
	}

	m_vForceMove = rVec;
	ResetDamageColor();
	CalcDamage( 100, ECHARA_ATTACKTYPE.eOBJECT_BULLET );
	// Damage status is set only when the hit did not kill. A death keeps the eDEAD status that
	// CalcDamage set.
	if (m_eStatus != ECHARA_STATUS.eDEAD)
	{
		m_eStatus = ECHARA_STATUS.eDAMAGE;
	}
}

//===========================================================================
// <summary>
// 
// ゲーム上でのオブジェクトからのダメージ
// Bomやカラスのタックルとか…
// 
// </summary>
// <param name="nAttack">ダメージ</param>
// <param name="rVec">ダメージ</param>
// <returns></returns>
//===========================================================================
public virtual void	CalcObjectDamage( int nAttack, ref Vector3 rVec, ECHARA_ATTACKTYPE eType )
{
	if (0 < m_fNoDamage)
	{
		return;
	}

	// Same flow as CalcBom, but with the amount and attack type the caller gives.
	m_vForceMove = rVec;
	ResetDamageColor();
	CalcDamage( nAttack, eType);
	if (m_eStatus != ECHARA_STATUS.eDEAD)
	{
		m_eStatus = ECHARA_STATUS.eDAMAGE;
	}
}


//===========================================================================
// <summary>ダメージ無しにするフラグ</summary>
// <param name>なし</param>
// <returns></returns>
//===========================================================================
public bool GetNoDamageFlag()
{
	return 0 < m_fNoDamage;
}

//===========================================================================
// <summary>強制的に移動量を与える</summary>
// <param name="rVec">ノックバック方向</param>
// <returns></returns>
//===========================================================================
public void SetForceMove( ref  Vector3 rVec )
{
	m_vForceMove = rVec;
}


//===========================================================================
// <summary>色イベント</summary>
// <param name="cColor"></param> 3D空間に取る色
// <returns></returns>
//===========================================================================
public void			SetColorStatus( ECHARA_COLOR cColor )
{
	// InitColor restarts the flash timer and re-applies the shadow colour before the new status is
	// stored.
	InitColor();
	m_sColor.m_eStatus = cColor;
}

//===========================================================================
// <summary>落下して池に入ったときの音</summary>
// <param name="fPosY">親Y座標</param>
// <returns></returns>
//===========================================================================
public void			PlayFallSound( float fPosY )
{
	// Fires once while the latch is clear, when the given parent Y is below -2.5. The effect
	// appears 1 unit above the character, or at the origin when there is no GameObject.
	if( ( fPosY < -2.5f )  && ( m_bFallSound == false ) )
	{
		Vector3 vPos;
		if( m_cGameObject != null )
		{
			vPos = m_vPos;
			vPos.y += 1.0f;
		}
		else
		{
			vPos = GlobalParam.vZero;
		}

		EffectUtil.PondEffect( ref vPos );

		SoundManager.EasyPlaySE( SoundLabel.SE.FALL01, GetGameObject(), false, 0 );
		m_bFallSound = true;
	}
}

//床場判定
public bool IsGround()
{
	// Reports ground only when a GameObject exists, Y lies within -0.2..0.2 and the map reports no
	// fall. Without a GameObject it returns true. For example, y = 0.1 on solid floor gives true
	// and y = 0.3 gives false.
	bool isFall = false;

	if (m_cGameObject != null)
	{
		//落下Y位置
		if (m_vPos.y < -2.5f)
		{
			isFall = true;
		}

		//0.2はマップステージ0のダンボールが低いから
		//よくない方法
		//段差の誤差は吸収したい
		else if (m_vPos.y < -0.2f)
		{
			isFall = true;
		}
		//斜面とかから投げ飛ばされているかも
		//この値はちょっと普通じゃなくらい投げられたら地味に投げらたままになる
		else if(0.2f < m_vPos.y)
		{
			isFall = true;
		}

		else
		{
			// When the height is in range, the map's CheckFall decides, for example for cracked
			// floor.
			MapManager cMapManager = MapManager.s_cInstance;
			if( cMapManager != null )
			{
				//ヒビ状態の床にいるか
				//落下検出ができない位置だった
				if(cMapManager.CheckFall( m_vPos ))
				{
					isFall = true;
				}
			}
		}
	}

	return !isFall;
}

//クラックギミックに降りたか(現状のクラックギミックは移動しない)
public bool IsCrackGimmick()
{
	// Returns false when there is no map or no GameObject.
	MapManager cMapManager = MapManager.s_cInstance;
	if ((cMapManager != null) && (m_cGameObject != null))
	{
		//ヒビ状態の床にいるか
		//落下検出ができない位置だった
		return cMapManager.CheckCrackGimmick(m_vPos);
	}

	return false;
}

//===========================================================================
// <summary>攻撃中の時間</summary>
// <returns>無し</returns>
//===========================================================================
public virtual void		SetAttackTime( float fTime )
{
	m_fAttackTime = fTime;
}

//===========================================================================
// <summary>射子の必殺</summary>
// <returns>無し</returns>
//===========================================================================
public virtual void	SetBigAttack()
{
}

//前方必殺を検索
public virtual void SetFrontBigAttack()
{
}

//===========================================================================
// <summary>剣を描画</summary>
// <param name="bFlag">描画かどうか</param>
// <returns>無し</returns>
//===========================================================================
public virtual void	DrawWeapon( bool bFlag )
{
}

public virtual void	AutoTarget( int nType )
{
}

//吸い込みスキル
public virtual void	SkillInhale()
{
}

//!<範囲スキルが発動中
public virtual bool IsPowerUpSkill()
{
	return false;
}

//!<発動中のスキルの種類
public virtual int GetPowerUpSkillKind()
{
	return 0;
}

//===========================================================================
// <summary>攻撃中かどうか</summary>
// <returns>BOOL</returns>
//===========================================================================
public bool	UpdateAttackTime() 
{
	// Also advances the guard timer every frame, whether or not an attack is running.
	UpdateGuardAction();

	if( 0 < m_fAttackTime )
	{
		// Counts down by frame time and floors at 0. Returns true while time remains.
		m_fAttackTime -= GlobalParam.s_DeltaTime;
		if( 0 > m_fAttackTime )		{ m_fAttackTime = 0;	}

		// Above 500, a 0.3-second sub-timer reloads whenever it is at or below 0. The call where
		// it drops below zero returns false, so about every 0.3 seconds one call reports no
		// attack.
		if (500.0f < m_fAttackTime)
		{
			if (m_fQuickAttack <= 0)
			{
				//1進める(把握以外は0.3)
				m_fQuickAttack = 0.3f;
			}

			//進む
			m_fQuickAttack -= GlobalParam.s_DeltaTime;
			if (0 > m_fQuickAttack)
			{ 
				//攻撃する
				m_fQuickAttack = 0; 
				return false;
			}
		}

		return true;
	} 

	return false;
}

public void SetConditionAttack(MotionData cAttackMotion)
{
	// Stores the motion whose condition settings are applied to characters this one hits.
	m_cConditionAttack = cAttackMotion;
}

//攻撃力と防御力を追加
public void CheckConditionAttack(CharaBase cAtatck)
{
	if (cAtatck != null)
	{
		// Applies the attacker's stored motion to this character.
		CheckConditionAttackMotion(cAtatck.m_cConditionAttack);
	}
}

public void CheckConditionAttackMotion(MotionData cAttackConditionMotion)
{
	//状態異常付与処理
	if (cAttackConditionMotion != null)
	{
		// Needs a positive chance and a positive condition ID. For the player, the chance is
		// scaled by skills.
		if (0 < cAttackConditionMotion.GetConditionAvrage())
		{
			int nConditionAttack = cAttackConditionMotion.GetConditionAttack();
			if (0 < nConditionAttack)
			{
				float fConditionAvrage = cAttackConditionMotion.GetConditionAvrage();

				if (m_eType == ECHARA_TYPE.ePLAYER)
				{
					//力　強化で固化個の値をアップ
					fConditionAvrage *= CharaUtil.GetPlayerSkillConditionAvrage(nConditionAttack);
				}

				// A random roll: a chance of 0.25 succeeds about one time in four, and 1 or more
				// always succeeds. StartCondition ignores any character that is not the player.
				if (fConditionAvrage >= UnityEngine.Random.value)
				{
					StartCondition(nConditionAttack);
				}
			}
		}
	}
}

//===========================================================================
// <summary>削除フラグか</summary>
// <returns>削除フラグ</returns>
//===========================================================================
public bool		UpdateDelete()
{
	// Registers with CharaManager again on every call while the flag stays set.
	if( m_bDeleteFlag == true )
	{
		//登録
		CharaManager.RegistDelChara(this);
	}
	return m_bDeleteFlag;
}

//画面にダメージを喰らったときの色
//状態異常の色の場合は？
public void		UpdateColor()
{
	// An active condition's tint overrides the damage flash.
	if( m_sCondition.m_cConditionData != null )
	{
		UpdateCondition();
	}else if(m_sColor.m_eStatus == ECHARA_COLOR.eDAMAGE)
	{
		UpdateDamageColor();
	}
}

//ダメージ時に音を出したいので長くなった
public virtual void PlayDamageSE(ECHARA_ATTACKTYPE eSoundType)
{
	bool bCritical = false;
	bool bResist = false;
	bool bManualDefense = false;
	bool bWeak = false;

	// eNON falls back to the last recorded attack type.
	if (eSoundType == ECHARA_ATTACKTYPE.eNON)
	{
		//喰らった側が不明の場合は専用の判定を行う
		eSoundType = m_eLastAttackType;
	}

	switch (eSoundType)
	{
	// Object attack types play fixed sounds and return. Sushi-stall and fall damage make no sound.
	case ECHARA_ATTACKTYPE.eOBJECT_BOMB:
		SoundManager.EasyPlaySE(SoundLabel.SE.DAMAGE01, GetGameObject(), true, 0);
		return;
	case ECHARA_ATTACKTYPE.eOBJECT_BULLET:
		SoundManager.EasyPlaySE(SoundLabel.SE.BUBBLE02, GetGameObject(), true, 0);
		return;
	case ECHARA_ATTACKTYPE.eOBJECT_FALL:
		SoundManager.EasyPlaySE(SoundLabel.SE.DAMAGE01, GetGameObject(), true, 0);
		return;
	case ECHARA_ATTACKTYPE.eOBJECT_FLOOR:
		SoundManager.EasyPlaySE(SoundLabel.SE.DAMAGE01, GetGameObject(), true, 0);
		return;
	case ECHARA_ATTACKTYPE.eOBJECT_FLOOR_ELECTRIC:
		SoundManager.EasyPlaySE(SoundLabel.SE.ELECTRICITY02, GetGameObject(), true, 0);
		return;
	case ECHARA_ATTACKTYPE.eSUSHI_STALL:
		return;
	case ECHARA_ATTACKTYPE.eFALL:
		return;
	case ECHARA_ATTACKTYPE.ePLAYER:
	case ECHARA_ATTACKTYPE.eNPC:
	case ECHARA_ATTACKTYPE.eSOLDIER:
	default:
		//エフェクトタイプからの判別
		switch (m_eDamageUIType)
		{
		case UIDamageAnimType.EDAMAGE_NORMAL:
			bCritical = false;
			bResist = false;
			bWeak = false;
			break;
		case UIDamageAnimType.EDAMAGE_NORMAL_WEAK:
			bCritical = false;
			bResist = false;
			bWeak = true;
			break;
		case UIDamageAnimType.EDAMAGE_NORMAL_RESIST:
			bCritical = false;
			bResist = true;
			bWeak = false;
			break;
		case UIDamageAnimType.EDAMAGE_CRITICAL:
			bCritical = true;
			bResist = false;
			bWeak = false;
			break;
		case UIDamageAnimType.EDAMAGE_CRITICAL_WEAK:
			bCritical = true;
			bResist = false;
			bWeak = true;
			break;
		case UIDamageAnimType.EDAMAGE_CRITICAL_RESIST:
			bCritical = true;
			bResist = true;
			bWeak = false;
			break;
		case UIDamageAnimType.EDAMAGE_PLAYER:
			bCritical = false;
			bResist = false;
			bWeak = false;
			break;
		default:
			bCritical = false;
			bResist = false;
			bWeak = false;
			break;
		}

		// Critical is checked first, then weak, then manual defense, then resist. Both critical
		// and weak add the CRITICAL01 sound.
		if (bCritical == true)
		{
			if (eSoundType == ECHARA_ATTACKTYPE.ePLAYER)
			{
				SoundManager.EasyPlaySE(SoundLabel.SE.DAMAGE08, GetGameObject(), true, 0);
			}
			else
			{
				SoundManager.EasyPlaySE(SoundLabel.SE.DAMAGE08, GetGameObject(), true, 0);
			}
			SoundManager.EasyPlaySE(SoundLabel.SE.CRITICAL01, GetGameObject(), true, 0);
		}
		else if (bWeak == true)
		{
			if (eSoundType == ECHARA_ATTACKTYPE.ePLAYER)
			{
				SoundManager.EasyPlaySE(SoundLabel.SE.DAMAGE08, GetGameObject(), true, 0);
			}
			else
			{
				SoundManager.EasyPlaySE(SoundLabel.SE.DAMAGE08, GetGameObject(), true, 0);
			}
			SoundManager.EasyPlaySE(SoundLabel.SE.CRITICAL01, GetGameObject(), true, 0);
		}
		else if (bManualDefense == true)
		{
			if (eSoundType == ECHARA_ATTACKTYPE.ePLAYER)
			{
				SoundManager.EasyPlaySE(SoundLabel.SE.DAMAGE08, GetGameObject(), true, 0);
			}
			else
			{
				SoundManager.EasyPlaySE(SoundLabel.SE.DAMAGE08, GetGameObject(), true, 0);
			}
			SoundManager.EasyPlaySE(SoundLabel.SE.DAMAGE08, GetGameObject(), true, 0);
		}
		else if (bResist == true)
		{
			if (eSoundType == ECHARA_ATTACKTYPE.ePLAYER)
			{
				SoundManager.EasyPlaySE(SoundLabel.SE.DEFENSE01, GetGameObject(), true, 0);
			}
			else
			{
				SoundManager.EasyPlaySE(SoundLabel.SE.DEFENSE01, GetGameObject(), true, 0);
			}
		}
		else
		{
			if (eSoundType == ECHARA_ATTACKTYPE.ePLAYER)
			{
				// A normal player-type hit plays the per-character m_eDamageSE. Every other type
				// uses DAMAGE01.
				SoundManager.EasyPlaySE(m_eDamageSE, GetGameObject(), true, 0);
			}
			else
			{
				SoundManager.EasyPlaySE(SoundLabel.SE.DAMAGE01, GetGameObject(), true, 0);
			}
		}
		break;
	}
}

//===========================================================================
// <summary>ダメージ時のキャラ点滅</summary>
// <returns>無し</returns>
//===========================================================================
void UpdateDamageColor()
{
	SkinnedMeshRenderer cSkin = GetRenderer();
	if( cSkin )
	{
		// After 0.5 seconds, InitColor ends the flash and the ambient colour goes back to white.
		// Until then the damage colour is applied each frame.
		if( m_sColor.m_fTime > 0.5f )
		{
			InitColor();
			int ncnt = cSkin.sharedMaterials.Length;
			for( int i=0; i<ncnt; i++ )
			{
				// The materials property gives this renderer its own material instances, unlike
				// the shared materials that InitColor writes.
				cSkin.materials[ i ].SetVector( "_AmbColor", GlobalParam.vOne4 );
			}
		}
		else
		{
			int ncnt = cSkin.sharedMaterials.Length;
			for ( int i=0; i<ncnt; i++ )
			{
				cSkin.materials[ i ].SetVector( "_AmbColor", m_vDamageColor );
			}
		}

		// Frame time is added after the check, so the flash lasts from its start until more than
		// 0.5 seconds have passed.
		m_sColor.m_fTime += GlobalParam.s_DeltaTime;

	}
}

//!<ダメージ時の属性表現をリセットする
public void ResetDamageColor()
{
	// White is used as the neutral tint, so the flash does not visibly recolour the character.
	m_vDamageColor = GlobalParam.vOne4;
}

//===========================================================================
// <summary>ダメージ中</summary>
// <returns>BOOL</returns>
//===========================================================================
public bool		IsAttackTime()
{
	// Reads the same state that UpdateAttackTime changes, without changing it. In the over-500
	// mode it is false while the sub-timer is at 0.
	if( 0 < m_fAttackTime )
	{
		if (500.0f < m_fAttackTime)
		{
			if (m_fQuickAttack <= 0)
			{
				//物理防御時
				return false;
			}
		}

		return true;
	} 

	return false;
}

public float		GetAttackTime()
{
	return m_fAttackTime;
}

//===========================================================================
// <summary>回転量を取得</summary>
// <param name>なし</param>
// <returns>回転<</returns>
//===========================================================================
public Quaternion	GetRot()
{
	// Returns the identity rotation when there is no GameObject.
	if( m_cGameObject != null )
	{
		return m_cGameObject.transform.rotation;
	}

	return GlobalParam.qIdentity;
}

//===========================================================================
// <summary>回転量を設定</summary>
// <param name="qRot">回転</param>
// <returns></returns>
//===========================================================================
public void			SetRot( Quaternion qRot )
{
	if( m_cGameObject != null )
	{
		m_cGameObject.transform.rotation = qRot;
	}
}

//===========================================================================
// <summary>Transformを取得</summary>
// <param name>なし</param>
// <returns>Transform</returns>
//===========================================================================
public Transform	GetTrans()
{
	if( m_cGameObject != null )
	{
		return m_cGameObject.transform;
	}

	return null;
}

//===========================================================================
// <summary>メッシュの描画制御</summary>
// <param name="bFlag"></param>
// <returns></returns>
//===========================================================================
public void				SetMeshRenderEnable( bool bFlag )
{
	SkinnedMeshRenderer cSkin = GetRenderer();
	// Unity's bool test on the renderer is also false for a destroyed object.
	if( cSkin )
	{
		cSkin.enabled = bFlag;
	}
}

//===========================================================================
// <summary>メッシュが表示されているか</summary>
// <param name></param>
// <returns></returns>
//===========================================================================
public bool				GetMeshRenderEnable()
{
	SkinnedMeshRenderer cSkin = GetRenderer();
	if( cSkin )
	{
		return cSkin.enabled;
	}

	// Reports visible when there is no renderer.
	return true;
}

//===========================================================================
//!<描画フラグを設定
//===========================================================================
public void SetDrawFlag( bool bFlag )
{
	// Stores the flag and applies it to the renderer right away.
	m_bDrawFlag = bFlag;
	SetMeshRenderEnable(m_bDrawFlag);
}

//===========================================================================
//!<描画フラグを取得
//===========================================================================
public bool GetDrawFlag()
{
	return m_bDrawFlag;
}

//===========================================================================
// <summary>アクションの共通の処理</summary>
// <param name>なし</param>
// <returns>無し</returns>
//===========================================================================
protected void UpdateAction()
{
	// The motion is updated before the distance. An assertion is logged when this runs before
	// SetMasterParam or after ResetMember.
	if( m_cCharaMotion != null )
	{
		m_cCharaMotion.Update();
	}else{
		Debug.LogAssertion( "CharaMotion is null" );
	}

	UpdateDistance();
}
//===========================================================================
// <summary>プレイヤーとの距離</summary>
// <returns></returns>
//===========================================================================
private void UpdateDistance()
{
	//プレイヤーとの距離
	CharaPlayer charaPlayer = CharaManager.GetPlayerChara();
	if( charaPlayer != null )
	{
		// Only the XZ plane counts, so height differences are ignored.
		Vector3 vDistance = charaPlayer.m_vPos - m_vPos;
		m_fPlayerDistance = UtilMath.GetLengthSQXZ( ref vDistance );
	}
}

//===========================================================================
// <summary>アクションを変更</summary>
// <param name="nAction">行動</param>
// <param name="bForce">強制か</param>
// <returns></returns>
//===========================================================================
public void SetAction( int nAction, bool bForce = false )
{
	if( m_cCharaMotion != null )
	{
		m_cCharaMotion.SetAction( nAction, bForce );
	}else{
		Debug.LogAssertion( "CharaMotion is null" );
	}
}

//===========================================================================
// <summary>再生してるアクション</summary>
// <param name>なし</param>
// <returns>アニメーションの種類</returns>
//===========================================================================
public int GetAction()
{
	if( m_cCharaMotion != null )
	{
		return m_cCharaMotion.GetAction();
	}

	// Reports idle when there is no motion.
	return CharaActionID.m_nACT_IDLE;
}

//===========================================================================
// <summary>アニメーションが終わっているか</summary>
// <param name>なし</param>
// <returns>終わり(trueなら終わってる)</returns>
//===========================================================================
public bool IsAnimationFinish()
{
	if( m_cCharaMotion != null )
	{
		return m_cCharaMotion.IsAnimationFinish();
	}

	return true;
}

public AnimationState GetAnimationStatus()
{
	if( m_cCharaMotion != null )
	{
		return m_cCharaMotion.GetAnimationStatus();
	}

	return null;
}

//アニメーションがループか
public bool IsAnimationLoop()
{
	if( m_cCharaMotion != null )
	{
		AnimationState cAnimation = m_cCharaMotion.GetAnimationStatus();
		if( cAnimation != null )
		{
			// Only a Loop wrap mode counts as looping. A null state gives false.
			return cAnimation.wrapMode == WrapMode.Loop;
		}
	}else{
		Debug.LogAssertion( "CharaMotion is null" );
	}

	return false;
}

//===========================================================================
// <summary>アニメーションの長さを取得</summary>
// <param name>なし</param>
// <returns>アニメーション長さ</returns>
//===========================================================================
public float GetAnimationTime( int nAction )
{
	if( m_cCharaMotion != null )
	{
		return m_cCharaMotion.GetAnimationTime( nAction );
	}

	return 0.0f;
}

//===========================================================================
// <summary>何回アニメーションが終わったか</summary>
// <param name>なし</param>
// <returns>アニメーション回数</returns>
//===========================================================================
public int GetAnimationCount()
{
	if( m_cCharaMotion != null )
	{
		AnimationState cAnimation = m_cCharaMotion.GetAnimationStatus();
		if( cAnimation != null )
		{
			if( cAnimation.wrapMode == WrapMode.Loop )
			{
				// The number of completed loops, truncated. For example, time 2.7 with length 1.2
				// gives 2. Non-looping animations always give 0.
				return ( int )( cAnimation.time / cAnimation.length );
			}
		}
	}else{
		Debug.LogAssertion( "CharaMotion is null" );
	}

	return 0;
}

//===========================================================================
// <summary>モーションクラスを取得</summary>
// <returns>モーション</returns>
//===========================================================================
public CharaMotion		GetMotion()
{
	if( m_cCharaMotion != null )
	{
		return m_cCharaMotion;
	}

	return null;
}

//===========================================================================
// <summary>モーションタイムを取得</summary>
// <returns>モーションタイム</returns>
//===========================================================================
public float GetMotionTime()
{
	if( m_cCharaMotion != null )
	{
		return m_cCharaMotion.GetMotionTime();
	}

	return 0.0f;
}

//===========================================================================
// <summary>モーション終了</summary>
// <param name=""></param>
// <returns></returns>
//===========================================================================
public void EndMotion()
{
	if( m_cCharaMotion != null )
	{
		// Update runs right after EndMotion so the change takes effect in the same frame.
		m_cCharaMotion.EndMotion();
		m_cCharaMotion.Update();
	}
}

//===========================================================================
// <summary>ゲームオブジェクトを取得</summary>
// <param name>なし</param>
// <returns>ゲームオブジェクト</returns>
//===========================================================================
public GameObject		GetGameObject()
{
	return m_cGameObject;
}

//===========================================================================
// <summary>モーション制御タイプを取得</summary>
// <param name>なし</param>
// <returns>モーションタイプ</returns>
//===========================================================================
public int GetMotionType()
{
	return m_nMotionType;
}

//===========================================================================
// <summary>立ち</summary>
// <param name="bForce">強制か</param>
// <returns></returns>
//===========================================================================
public void			ActionStop( bool bForce = false )
{
	// These Action helpers forward fixed action IDs to SetAction. bForce is passed through to
	// CharaMotion.
	SetAction( CharaActionID.m_nACT_IDLE , bForce );
}

//===========================================================================
// <summary>通常歩き</summary>
// <param name="bForce">強制か</param>
// <returns></returns>
//===========================================================================
public void			ActionRun( bool bForce = false )
{
	SetAction( CharaActionID.m_nACT_WALK, bForce );
}

//===========================================================================
// <summary>通常攻撃</summary>
// <param name="bForce">強制か</param>
// <returns></returns>
//===========================================================================
public void			ActionAttack( bool bForce = false )
{
	SetAction( CharaActionID.m_nACT_ATTACK, bForce );
}

//===========================================================================
// <summary>通常攻撃2</summary>
// <param name="bForce">強制か</param>
// <returns></returns>
//===========================================================================
public void			ActionAttack2( bool bForce = false )
{
	SetAction( CharaActionID.m_nACT_ATTACK2, bForce );
}

//===========================================================================
// <summary>通常攻撃3</summary>
// <param name="bForce">強制か</param>
// <returns></returns>
//===========================================================================
public void			ActionAttack3( bool bForce = false )
{
	SetAction( CharaActionID.m_nACT_ATTACK3, bForce );
}

//===========================================================================
// <summary>ポーズ開始の処理</summary>
// <returns></returns>
//===========================================================================
public void			OnPause()
{
	// Sets the skip flag and pauses the motion. OnResume clears the flag and resumes it.
	m_bSkip = true;
	if( m_cCharaMotion != null )
	{
		m_cCharaMotion.OnPause();
	}else{
		Debug.LogAssertion( "CharaMotion is null" );
	}
}

//===========================================================================
// <summary>ポーズ終了の処理</summary>
// <returns></returns>
//===========================================================================
public void			OnResume()
{
	m_bSkip = false;
	if( m_cCharaMotion != null )
	{
		m_cCharaMotion.OnResume();
	}else{
		Debug.LogAssertion( "CharaMotion is null" );
	}
}

//========================================================================
//!<生きて入るか
//========================================================================
public bool IsDead()
{
	// A delete flag, zero life, eDEAD or eFORCE_STOP each count as dead.
	if(m_bDeleteFlag)
	{
		return true;
	}
	else if(GetLife() == 0)
	{
		return true;
	}
	else if(GetStatus() == ECHARA_STATUS.eDEAD)
	{
		return true;
	}
	else if(GetStatus() == ECHARA_STATUS.eFORCE_STOP)
	{
		return true;
	}

	return false;
}

//武器に設定するエフェクト位置
public virtual Transform GetWeaponEffectPos()
{
	return null;
}

//========================================================================
/// <summary>状態異常イベントを発行させます</summary>
/// <param name="nConditionID">状態異常のID</param>
//========================================================================
public void StartCondition(int nConditionID)
{
	// IDs of 0 or less are ignored, and only the player can receive a condition.
	if (nConditionID <= 0)
	{
		return;
	}

	//無理矢理適用させるのはプレイヤーのキャラクター
	if (GetCharaType() != ECHARA_TYPE.ePLAYER)
	{
		return;
	}

	// When there is no CharaData or no record for the ID, the current condition is cleared.
	CharaData cCharaData = CharaData.s_cInstance;
	if (cCharaData == null)
	{
		//処理だけ読んで初期化させる
		InitCondition();
		return;
	}

	ConditionData cCondition = cCharaData.GetConditionData(nConditionID);
	if (cCondition == null)
	{
		//処理だけ読んで初期化させる
		InitCondition();
		return;
	}

	// A new condition replaces the old one after the old effect is deleted.
	if (m_sCondition.m_nEffectPlay != 0)
	{
		//もっていたら削除
		EffectManager.EasyDeleteTrace(m_sCondition.m_nEffectPlay);
	}

	//状態異常の登録
	m_sCondition.m_cConditionData = cCondition;
	m_sCondition.m_fTime = cCondition.GetTime();
	m_sCondition.m_fDisTime = cCondition.GetDistance();
	// The effect is attached to the GameObject's transform, so the GameObject must be set.
	m_sCondition.m_nEffectPlay = EffectManager.EasyPlayEffect((EffectID.EEFECT_ID)cCondition.GetEffectID(), m_cGameObject.transform, true, 1.0f, this);
	m_sCondition.m_nActionID = cCondition.GetActionID();
}

//========================================================================
/// <summary>状態異常更新処理</summary>
//========================================================================
public void UpdateCondition()
{
	// Runs only while the remaining time is positive. The condition colour is written into the
	// per-renderer materials every frame.
	if (m_sCondition.m_fTime > 0)
	{
		//状態異常を参照する
		ConditionData cCondition = m_sCondition.m_cConditionData;
		if (cCondition == null)
		{
			//処理だけ読んで初期化させる
			InitCondition();
			return;
		}

		//色を変える
		SkinnedMeshRenderer cSkin = GetRenderer();
		if (cSkin)
		{
			Vector4 vColor = GlobalParam.vZero4;
			cCondition.GetColor(ref vColor.x, ref vColor.y, ref vColor.z);

			int ncnt = cSkin.sharedMaterials.Length;
			for (int i = 0; i < ncnt; i++)
			{
				cSkin.materials[i].SetVector("_AmbColor", vColor);
			}
		}

		// A TIMELAG condition clears the player's damage and down flags each frame.
		if (cCondition.GetConditionType() == ConditionData.CONDITION.TIMELAG)
		{
			//足が止まってダメージも喰らっていない状態が克
			CharaUtil.SetPlayerDamageFlag(false);
			CharaUtil.SetPlayerDownFlag(false);
		}
		else if (cCondition.GetConditionType() == ConditionData.CONDITION.DAMAGE)
		{
			// A DAMAGE condition deals m_nLifeMax * GetDamage() every GetDistance() seconds,
			// truncated. For example, max life 400 and 0.05 give 20 per tick.
			m_sCondition.m_fDisTime -= GlobalParam.s_DeltaTime;
			if (m_sCondition.m_fDisTime < 0)
			{
				//ダメージを喰らってる状態
				float fDistance = m_nLifeMax * cCondition.GetDamage();

				//ダメージを与える
				int nLife = (int)fDistance;
				// Life is changed through SetLife, not CalcDamage. The no-damage window, the
				// minimum damage and the dead status are skipped, but IsDead still reports zero
				// life.
				SetLife(m_nLife - nLife);
				BattleUIManager.DamageShow(nLife, m_vPos, UIDamageAnimType.EDAMAGE_NORMAL);

				//次に進める
				m_sCondition.m_fDisTime = cCondition.GetDistance();
			}
		}

		//アクションが指定されている場合は必ず動くようにしている
		if (m_sCondition.m_nActionID > 0)
		{
			// A living character is forced into the condition's action on every frame.
			if (IsDead() == false)
			{
				SetAction(m_sCondition.m_nActionID, true);
			}
		}


		//フレームで時間経過
		m_sCondition.m_fTime -= GlobalParam.s_DeltaTime;
		// When the time runs out, the effect is deleted and the condition is cleared.
		if (m_sCondition.m_fTime < 0)
		{
			//エフェクトを削除する
			EffectManager.EasyDeleteTrace(m_sCondition.m_nEffectPlay);

			//状態異常を初期化
			InitCondition();
		}
	}
}

//ダメージ録画したら状態異常を解除
public void DamageResetCondition()
{
	// Only TIMELAG is removed by taking damage. Other conditions run until their time is up.
	ConditionData cCondition = m_sCondition.m_cConditionData;
	if (cCondition != null)
	{
		//行動不能は解除
		if (cCondition.GetConditionType() == ConditionData.CONDITION.TIMELAG)
		{
			InitCondition();
		}
	}
}

//========================================================================
/// <summary>状態異常滑る</summary>
/// <returns>戻り値はステータスの区別が完成したら書きます</returns>
//========================================================================
public bool IsConditionSlip()
{
	if (m_sCondition.m_cConditionData != null)
	{
		// These queries each test one condition type and give false when no condition is active.
		return m_sCondition.m_cConditionData.GetConditionType() == ConditionData.CONDITION.SLIP;
	}

	return false;
}

//========================================================================
/// <summary>状態異常のダメージを喰らい続けている</summary>
/// <returns>戻り値はステータスの区別が完成したら書きます</returns>
//========================================================================
public bool IsConditionDamage()
{
	if (m_sCondition.m_cConditionData != null)
	{
		return m_sCondition.m_cConditionData.GetConditionType() == ConditionData.CONDITION.DAMAGE;
	}

	return false;
}

//========================================================================
/// <summary>状態異常移動力が違うか</summary>
//========================================================================
public float GetConditionSpeed()
{
	if (m_sCondition.m_cConditionData != null)
	{
		// Movement speed multiplier. It is 1 when no condition is active.
		return m_sCondition.m_cConditionData.GetSpeed();
	}

	return 1.0f;
}

//========================================================================
/// <summary>状態異常移動力が落ちているか</summary>
/// <returns>戻り値はステータスの区別が完成したら書きます</returns>
//========================================================================
public bool IsConditionSlow()
{
	if (m_sCondition.m_cConditionData != null)
	{
		return m_sCondition.m_cConditionData.GetConditionType() == ConditionData.CONDITION.DOWN;
	}

	return false;
}

//========================================================================
/// <summary>状態異常処理が止まるか</summary>
/// <returns>戻り値はステータスの区別が完成したら書きます</returns>
//========================================================================
public bool IsConditionStop()
{
	if (m_sCondition.m_cConditionData != null)
	{
		//現在は必中効果で止まる
		return m_sCondition.m_cConditionData.GetConditionType() == ConditionData.CONDITION.TIMELAG;
	}

	return false;
}

//===========================================================================
//!<ゲームオブジェクトからエフェクトを付与する用のトランスフォームを作成
//===========================================================================
protected void InitAttachTrans()
{
	string strBoneName = null;

	// Reads master data without a null check. Nothing is filled when there is no GameObject.
	int nJoint = m_cParamDB.GetBoneType();
	if (m_cGameObject != null)
	{
		// Starts at index 1. The character root, the weapon joint from the virtual
		// GetWeaponEffectPos and the main joint have fixed slots, and the rest are found by
		// bone-type name.
		for (int i = 1; i < EffectJoint.EFJOINT_MAX; i++)
		{
			switch (i)
			{
				case EffectJoint.EFJOINT_CHARA:
					m_acAttachTrans[i] = m_cGameObject.transform;
					break;

				case EffectJoint.EFJOINT_WEAPON:
					m_acAttachTrans[i] = GetWeaponEffectPos();
					break;
				case EffectJoint.EFJOINT_MAIN:
					m_acAttachTrans[i] = m_cMainTrans;
					break;

				default:
					strBoneName = EffectJoint.GetJointName(nJoint, i);
					// A null name leaves the slot unchanged. A name that is not found stores null.
					if (strBoneName != null)
					{
						m_acAttachTrans[i] = m_cGameObject.transform.Find(strBoneName);
					}
					break;
			}
		}
	}
}

//!<エフェクトを付与する用のトランスフォームを取得
//ⅰパラメータは装飾していする
public Transform GetAttachTrans(int nEffectJointID)
{
	// IDs outside 0..EffectJoint.EFJOINT_MAX - 1 give null.
	if (0 <= nEffectJointID && nEffectJointID < EffectJoint.EFJOINT_MAX)
	{
		return m_acAttachTrans[nEffectJointID];
	}

	return null;
}

//main取得
public Transform GetMainTrans()
{
	return m_cMainTrans;
}

//move取得
public Transform GetMoveTrans()
{
	return m_cMoveTrans;
}

//tr取得
public Transform GetTrTrans()
{
	return m_cTrTrans;
}

//===========================================================================
//!<攻撃用のボールを初期化
//===========================================================================
private void InitAttackBall()
{
	// Created at most once per instance. An ID of 0 or less means this character has no attack
	// ball.
	if (m_cParamDB != null)
	{
		if (m_cAttackBall == null)
		{
			int nID = m_cParamDB.GetAttackBallObject();		//ボールのID
			if (nID > 0)
			{
				//始めはロードが必要な可能性がある
				GameObject cPerfab = ObjectManager.EasyGetGimmickPrefab(nID);	//ボールを取得

				//できたものを調べる
				if (cPerfab != null)
				{
					//生成
					m_cAttackBall = UnityEngine.Object.Instantiate(cPerfab) as GameObject;
				}

				// The ball is parked at LOST_POS and handed to ObjectManager. m_cObjectAttack
				// stays null if the prefab has no ObjectAttack component, and then StartAttackBall
				// does nothing.
				if (m_cAttackBall != null)
				{
					//できたものを調べる
					m_cObjectAttack = m_cAttackBall.GetComponent<ObjectAttack>();

					//位置を非表示にする
					m_cAttackBall.transform.position = CharaDefine.LOST_POS;

					//ObjectManagerに回収させる
					ObjectManager.EasyAddGimmickGroup(m_cAttackBall);
				}

			}
			else
			{
				m_cAttackBall = null;
			}
		}
	}
}

//通常攻撃に影響を与えるボールの開始
public virtual void StartAttackBall(MotionData cMotionData = null)
{
	// Reads m_cGameObject.transform, so the GameObject must be set. It then hands this character
	// to ObjectAttack.StartAttack and adds any configured effect.
	if (m_cObjectAttack != null)
	{
		//胸くらいの位置から出す
		Vector3 vPos = m_vPos;
		vPos.y += 0.3f;

		//手からだしてもいいかも
		Vector3 vForward = m_cGameObject.transform.forward;
		vForward *= 0.2f;

		//ボールを開始させる	cMoveTrans
		m_cObjectAttack.StartAttack(this, null);

		//エフェクトが設定されている場合はエフェクトが付く
		StartAttackBallEffect();
	}
}

public virtual void StartAttackBallEffect()
{
	// Effect IDs of 0 or less mean the ball has no effect.
	if (m_cObjectAttack != null && m_cParamDB != null)
	{
		int nAttackBallEffect = m_cParamDB.GetAttackBallEffect();
		if (nAttackBallEffect > 0)
		{
			//ボールにエフェクトをつける
			EffectManager.EasyPlayEffect((EffectID.EEFECT_ID)nAttackBallEffect, m_cAttackBall.transform, true, 1.0f, null);
		}
	}
}


//===========================================================================
//!<攻撃用のボールを初期化
//===========================================================================
private void InitFallBall()
{
	//マスターデータがない場合は処理しない
	if (m_cParamDB == null)
	{
		// Skipped without master data, after a first successful setup, and for non-boss
		// characters.
		return;
	}

	//初期化したか
	if(m_acFallBall != null)
	{
		return;
	}

	//ボスでない場合は処理しない
	int nBoss = m_cParamDB.GetBossFlag();
	if (nBoss == 0)
	{
		return;
	}

	// Only bosses with the CONTROL action type get three instances of gimmick prefab 90, each
	// parked at LOST_POS and registered with ObjectManager. The effect that goes with them is
	// registered in advance.
	if (m_cParamDB.GetActionType() == (int)CharaData.MOTION_TYPE.CONTROL)
	{
		int nID = 90;		//ボールのID
		GameObject cPerfab = ObjectManager.EasyGetGimmickPrefab(nID);	//ボールを取得

		if (cPerfab == null)
		{
			return;
		}


		m_acFallBall = new GameObject[3];
		m_acObjectFall = new CharaObjectFall[3];

		for (int i = 0; i < m_acFallBall.Length; i++)
		{
			//生成
			m_acFallBall[i] = UnityEngine.Object.Instantiate(cPerfab) as GameObject;

			if (m_acFallBall[i] != null)
			{
				//できたものを調べる
				m_acObjectFall[i] = m_acFallBall[i].GetComponent<CharaObjectFall>();

				//位置を非表示にする
				m_acFallBall[i].transform.position = CharaDefine.LOST_POS;

				//ObjectManagerに回収させる
				ObjectManager.EasyAddGimmickGroup(m_acFallBall[i]);
			}
		}

		//上から落とすための初期化
		EffectManager.EasyRegisterEffect(EffectID.EEFECT_ID.eEF_FRK_01);

	}

}



public virtual void StartFallBall(MotionData cMotionData = null)
{
	if (m_acObjectFall != null)
	{
		// The index moves before use, so the first call uses slot 1, then 2, then 0, and so on,
		// spreading the drops over the three objects.
		m_nFallBallCnt++;
		if (m_nFallBallCnt >= m_acObjectFall.Length)
		{
			//振り分け初期化
			m_nFallBallCnt = 0;
		}

		m_acObjectFall[m_nFallBallCnt].ActionObjectFall(this, cMotionData);
	}
}


//===========================================================================
//!<移動量を止めたい場合の処理
//===========================================================================
public virtual void SetRestOderNum(int nNum)
{
}

//===========================================================================
//!<残りの位置
//===========================================================================
public virtual int GetRestOderNum()
{
	return 0;
}

//===========================================================================
//!<敵が遠距離から遅いかかってくる
//===========================================================================
public virtual void StartJumpEnemy(ref Vector3 vJump)
{
}

//===========================================================================
//!<移動量から移動量を加算
//===========================================================================
protected void UpdateCharaControllerMoveStop(ref Vector3 vAdd)
{
	// Same as AddPos but without the zero check, and not virtual.
	m_vPos += vAdd;

	if (m_cGameObject != null)
	{
		m_cGameObject.transform.position = m_vPos;
	}
}
}
