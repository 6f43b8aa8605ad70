/*
 * Controls one book icon: its number label, item sprite, unknown placeholder, new mark and click
 * collider. Each member checks its reference first and does nothing when it is missing; all but
 * the collider and label ones log an error then.
 */
using UnityEngine;

public class UISushiBookIcon : MonoBehaviour{

	[SerializeField]
	private UILabel		m_LabelID;
	[SerializeField]
	private UISprite	m_SpriteIcon;
	[SerializeField]
	private UISprite	m_SpriteUnknown;

	[SerializeField]
	private UISprite	m_SpriteNew;

	[SerializeField]
	private BoxCollider	m_ColliderIcon;

	private void Start (){
	}
	private void Update (){
	}

	public void	SetIconColliderEnable( bool bTrue ){
		if( m_ColliderIcon != null ){
			m_ColliderIcon.enabled	= bTrue;
		}
	}

	/// <summary>
	/// UISushiBook reads this to keep unknown entries unclickable. It returns false when the sprite
	/// is missing.
	/// </summary>
	public bool	GetUnknownDraw(){

		if( m_SpriteUnknown == null ){
			DBGLog.Error( "[ERROR] UISushiBookIcon.SetLabelText() : m_SpriteNew is null..." );
			return false;
		}
		return m_SpriteUnknown.enabled;
	}
	public void	SetDrawUnknown( bool bTrue ){
		if( m_SpriteUnknown == null ){
			DBGLog.Error( "[ERROR] UISushiBookIcon.SetLabelText() : SetDrawUnknown is null..." );
			return ;
		}
		m_SpriteUnknown.enabled	= bTrue;
	}

	public void	SetDrawIcon( bool bTrue ){
		if( m_SpriteIcon == null ){
			DBGLog.Error( "[ERROR] UISushiBookIcon.SetLabelText() : m_SpriteIcon is null..." );
			return ;
		}
		m_SpriteIcon.enabled	= bTrue;
	}

	public bool	GetDrawNew(){

		if( m_SpriteNew == null ){
			DBGLog.Error( "[ERROR] UISushiBookIcon.SetLabelText() : m_SpriteNew is null..." );
			return false;
		}
		return m_SpriteNew.enabled;
	}
	public void	SetDrawNew( bool bTrue ){
		if( m_SpriteNew == null ){
			DBGLog.Error( "[ERROR] UISushiBookIcon.SetLabelText() : m_SpriteNew is null..." );
			return ;
		}
		m_SpriteNew.enabled	= bTrue;
	}

	/// <summary>
	/// Only the sprite name changes, and the atlas stays the one already set on the sprite. A null
	/// or empty name keeps the current sprite.
	/// </summary>
	public void	SetIconTexture( string strAtlas , string strSprite ){
		if( ( string.IsNullOrEmpty( strAtlas ) == false ) && ( m_SpriteIcon != null ) ){
			strAtlas	= m_SpriteIcon.atlas.name;
		}

		if( string.IsNullOrEmpty( strSprite ) == true ){
			return;
		}

		m_SpriteIcon.spriteName	= strSprite;
	}

	//表示するテキスト設定
	public void SetLabelText( string strText ){
		if( m_LabelID != null ){
			m_LabelID.text	= strText;
		}
	}
}
