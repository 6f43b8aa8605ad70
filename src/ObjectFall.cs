/*
 * Makes a hazard drop an object from the sky at one of several nearby spots chosen by the map,
 * while the player is within 10 units. A random 4–8 s countdown runs only while the player is in
 * range and no fall is active. ActionObject then places a shadow and the object. Update grows the
 * shadow and lowers the object by fixed amounts per frame, not scaled by delta time. When the
 * object crosses y = 0, it plays the impact effect and sound once and hurts a nearby player. Below
 * -5 it hides and starts a new countdown.
 */
using UnityEngine;

public class ObjectFall : ObjectBase {
	
	private const int				FALL_DISTANCE				= 6;
	/// <summary>
	/// Squared XZ range for counting down, so the player must be within 10 units.
	/// </summary>
	private const float				FALL_ENABLE_DISTANCE_SQUARE	= 100.0f;
	/// <summary>
	/// Squared impact radius, about 1.26 units.
	/// </summary>
	private const float				FALL_DAMAGE_DISTANCE_SQUARE	= 1.6f;
	private const float				FALL_INTERVAL_MIN			= 4.0f;
	private const float				FALL_INTERVAL_MAX			= 8.0f;
	/// <summary>
	/// The shadow grows from m_fShadowScaleMin to m_fShadowScaleMax by this much per frame. With
	/// the defaults that is (1.0 - 0.3) / 0.006, about 117 frames.
	/// </summary>
	private const float				FALL_SCALE_RATE				= 0.006f;
	private const float				FALL_MOVE_RATE				= 0.2f;
	private const float				FALL_INIT_HEIGHT			= 30.0f;
	
	private	Vector3					m_vPosition					= Vector3.zero;
	public	float					m_fShadowScaleMin			= 0.3f;
	public	float					m_fShadowScaleMax			= 1.0f;
	
	private	bool					m_bPlayerInObject			= false;
	private	bool					m_bFallObject				= false;
	private	bool					m_bEffectFlag				= false;
	
	private	Vector3[]				m_avFallPosition			= null;
	
	private	float					m_fFallTimer				= 0.0f;
	
	private	float					m_fShadowScale				= 1.0f;
	
	private	int						m_nDamage					= 50;
	private	int						m_nBreakEffectID			= 0;
	private int						m_nBreakSEID				= 0;
	
	private	GameObject				m_cFallShadow				= null;
	private	GameObject				m_cFallObject				= null;
	private	ObjectFallBullet		m_cFallBullet				= null;
	
	private	bool					m_bViewFlag					= true;
	
	// Use this for initialization
	private void Start()
	{
		m_eType				= EOBJECT_TYPE.eOBJECT_TYPE_FALL;
		
		m_bPlayerInObject	= false;
		m_bFallObject		= false;
		m_bEffectFlag		= false;
		
		m_fFallTimer		= Random.Range( FALL_INTERVAL_MIN, FALL_INTERVAL_MAX );
		
		// 初期非表示
		m_cFallShadow = transform.FindChild("shadow").gameObject;
		if( m_cFallShadow != null &&
			m_cFallShadow.renderer != null )
		{
			m_cFallShadow.renderer.enabled = false;
		}
		
		m_cFallObject = transform.FindChild("bullet").gameObject;
		if( m_cFallObject != null )
		{
			if( m_cFallObject.renderer != null )
			{
				m_cFallObject.renderer.enabled = false;
			}
			
			m_cFallBullet = m_cFallObject.GetComponent<ObjectFallBullet>();
			if( m_cFallBullet != null )
			{
				m_cFallBullet.SettingParent( gameObject );
			}
		}
		
		m_vPosition = transform.position;
		
		// 箇所調査
		MapManager cMapMgr = MapManager.s_cInstance;
		if( cMapMgr != null )
		{
			cMapMgr.CheckFallGimmickPosition( m_vPosition, FALL_DISTANCE, out m_avFallPosition );
		}
		
		// Without candidate positions ActionObject has nothing to pick from, so the component
		// disables itself and Update stops running.
		if( m_avFallPosition == null )
		{
			Debug.Log( "Fall Object Setup Failed ..." );
			enabled = false;
		}
	}
	
	// Update is called once per frame
	public void Update()
	{
		if( GameParam.GetPauseFlag() )
		{
			return;
		}

		if( GameSceneManager.GetScene() != GameSceneManager.ESCENE.eACTION_GAMEPLAY )
		{
			return;
		}
		
		CharaPlayer cPlayer = CharaManager.GetPlayerChara();
		if( cPlayer == null )
		{
			return;
		}
		
		// 自機との距離
		Vector3 v3PosDiff = cPlayer.m_vPos - m_vPosition;
		float fSquareLength = UtilMath.GetLengthSQXZ( ref v3PosDiff );
		if( fSquareLength < FALL_ENABLE_DISTANCE_SQUARE )
		{
			m_bPlayerInObject = true;
		}
		else
		{
			m_bPlayerInObject = false;
		}
		
		
		// The countdown only advances while the player is near. Leaving the area pauses it rather
		// than resetting it.
		if( m_bPlayerInObject == true &&
			m_bFallObject == false )
		{
			m_fFallTimer -= GlobalParam.s_DeltaTime;
			if( m_fFallTimer < 0.0f )
			{
				ActionObject();
				m_bFallObject = true;
			}
		}
		
		
		if( m_bFallObject == true )
		{
			m_fShadowScale += FALL_SCALE_RATE;
			if( m_fShadowScale > m_fShadowScaleMax )
			{
				m_fShadowScale = m_fShadowScaleMax;
			}
			
			Vector3 v3ShadowScale	= GlobalParam.vZero;
			v3ShadowScale.x = v3ShadowScale.y = v3ShadowScale.z = m_fShadowScale;
			m_cFallShadow.transform.localScale = v3ShadowScale;
			
			Vector3 v3Position	= m_cFallObject.transform.localPosition;
			// Moves in local space, 0.2 per frame, even though ActionObject placed the object in
			// world space.
			v3Position.y	-= FALL_MOVE_RATE;
			m_cFallObject.transform.localPosition	= v3Position;
			
			// m_bEffectFlag limits the impact to the first frame below 0, so damage is applied at
			// most once per fall.
			if( v3Position.y < 0.0f	&&
				m_bEffectFlag == false )
			{
				Vector3 v3Pos = m_cFallObject.transform.position;
				v3Pos.y = 0.5f;
				EffectManager.EasyPlayEffect( (EffectID.EEFECT_ID)m_nBreakEffectID, ref v3Pos, true, 1.0f, null );
                SoundManager.EasyPlaySE( (SoundLabel.SE)m_nBreakSEID, m_cFallObject, false, 0.0f );
				
				// Knockback is the horizontal direction from the impact point to the player,
				// scaled to length 0.5.
				Vector3 v3Dis = cPlayer.m_vPos - v3Pos;
				if( UtilMath.GetLengthSQXZ( ref v3Dis ) < FALL_DAMAGE_DISTANCE_SQUARE )
				{
					v3Dis.y = 0.0f;
					v3Dis.Normalize();
					v3Dis *= 0.5f;
					cPlayer.CalcObjectDamage( m_nDamage, ref v3Dis, ECHARA_ATTACKTYPE.eOBJECT_FALL );
				}
				
				m_bEffectFlag = true;
			}
			
			if( v3Position.y < -5.0f )
			{
				m_bFallObject	= false;
				m_bEffectFlag	= false;
				
				m_cFallShadow.renderer.enabled = false;
				m_cFallObject.renderer.enabled = false;
				
				m_fFallTimer = Random.Range( FALL_INTERVAL_MIN, FALL_INTERVAL_MAX );
			}
		}
	}
	
	
	// 起動処理
	public override void ActionObject()
	{
		// Integer Random.Range excludes the maximum, so every index of the array can be picked.
		int length = m_avFallPosition.Length;
		int nFallPositionArray = Random.Range( 0,length );
		Vector3 v3CurrPos = m_avFallPosition[nFallPositionArray];
		
		m_fShadowScale = m_fShadowScaleMin;
		Vector3 v3ShadowScale	= GlobalParam.vZero;
		v3ShadowScale.x = v3ShadowScale.y = v3ShadowScale.z = m_fShadowScale;
		
		m_cFallShadow.transform.position = v3CurrPos;
		m_cFallShadow.transform.localScale = v3ShadowScale;
		
		
		// The shadow sits on the chosen spot and the object starts 30 units above it.
		v3CurrPos.y	+= FALL_INIT_HEIGHT;
		m_cFallObject.transform.position = v3CurrPos;
		
		// The object stays hidden if SetView turned the hazard off, yet the fall and its damage
		// still run.
		if( m_bViewFlag )
		{
			m_cFallShadow.renderer.enabled = true;
			m_cFallObject.renderer.enabled = true;
		}

        SoundManager.EasyPlaySE(SoundLabel.SE.FALL02, gameObject, true, 0.0f);
	}
	
	public override void SettingParameter( MapGimmickData cGimmickData ) 
	{
		m_nBreakEffectID	= cGimmickData.GetEffectID();
		EffectManager.EasyRegisterEffect( (EffectID.EEFECT_ID)m_nBreakEffectID );

        m_nBreakSEID = cGimmickData.GetSEID();
	}
	
	public override void SettingEffectiveValue( int nValue )
	{
		float fMagnification	= MapManager.EasyGetPlanetDifficulty();
		// Damage is scaled by planet difficulty and truncated. For example, 33 × 1.5 = 49.5 gives
		// 49.
		m_nDamage				= (int)( nValue*fMagnification );
	}
	
	/// <summary>
	/// The flag is remembered for later falls. Showing only re-enables renderers during an active
	/// fall, while hiding always turns them off.
	/// </summary>
	public override void SetView( bool bView )
	{
		m_bViewFlag	= bView;
		
		if( bView )
		{
			if( m_bFallObject )
			{
				if( m_cFallShadow != null &&
					m_cFallShadow.renderer != null )
				{
					m_cFallShadow.renderer.enabled = bView;
				}
				
				if( m_cFallObject != null &&
					m_cFallObject.renderer != null )
				{
					m_cFallObject.renderer.enabled = bView;
				}
			}
		}
		else
		{
			if( m_cFallShadow != null &&
				m_cFallShadow.renderer != null )
			{
				m_cFallShadow.renderer.enabled = bView;
			}
			
			if( m_cFallObject != null &&
				m_cFallObject.renderer != null )
			{
				m_cFallObject.renderer.enabled = bView;
			}
		}
	}
	
}
