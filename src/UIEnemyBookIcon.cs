/*
 * Holds the widgets of one book icon (ID label, picture, unknown cover, new badge and click
 * collider), with setters the book uses to show an entry as found, unknown or new.
 */
using UnityEngine;

public class UIEnemyBookIcon : MonoBehaviour
{
	//-----------------------
	// リソース
	//-----------------------
	[SerializeField] private UILabel m_LabelID;
	[SerializeField] private UISprite m_SpriteIcon;
	[SerializeField] private UISprite m_SpriteUnknown;
	[SerializeField] private UISprite m_SpriteNew;
	[SerializeField] private BoxCollider m_ColliderIcon;
	//===================================================================================================
	//function
	//===================================================================================================
	//--------------------------------------------------
	private void Start()
	{
	}
	//--------------------------------------------------
	private void Update()
	{
	}
	//--------------------------------------------------
	public void SetIconColliderEnable(bool bTrue)
	{
		// A missing collider leaves the call with no effect.
		if(m_ColliderIcon != null)
		{
			m_ColliderIcon.enabled = bTrue;
		}
	}
	public bool GetUnknownDraw()
	{
		// Returns false when the unknown sprite is missing, so the book then treats the icon as
		// discovered and lets it follow the requested collider state.
		bool bCheck = false;
		if(m_SpriteUnknown == null)
		{
			DBGLog.Error("[ERROR] UIEnemyBookIcon.SetLabelText() : m_SpriteNew is null...");
			return bCheck;
		}
		return m_SpriteUnknown.enabled;
	}
	//--------------------------------------------------
	public void SetDrawUnknown(bool bTrue)
	{
		if(m_SpriteUnknown == null)
		{
			DBGLog.Error("[ERROR] UIEnemyBookIcon.SetLabelText() : SetDrawUnknown is null...");
			return;
		}
		m_SpriteUnknown.enabled = bTrue;
	}
	//--------------------------------------------------
	public void SetDrawIcon(bool bTrue)
	{
		if(m_SpriteIcon == null)
		{
			DBGLog.Error("[ERROR] UIEnemyBookIcon.SetLabelText() : m_SpriteIcon is null...");
			return;
		}
		m_SpriteIcon.enabled = bTrue;
	}
	//--------------------------------------------------
	public bool GetDrawNew()
	{
		bool bCheck = false;
		if(m_SpriteNew == null)
		{
			DBGLog.Error("[ERROR] UIEnemyBookIcon.SetLabelText() : m_SpriteNew is null...");
			return bCheck;
		}
		return m_SpriteNew.enabled;
	}
	//--------------------------------------------------
	public void SetDrawNew(bool bTrue)
	{
		if(m_SpriteNew == null)
		{
			DBGLog.Error("[ERROR] UIEnemyBookIcon.SetLabelText() : m_SpriteNew is null...");
			return;
		}
		m_SpriteNew.enabled = bTrue;
	}
	//--------------------------------------------------
	public void SetIconTexture(string strAtlas, string strSprite)
	{
		// strAtlas only replaces a local copy with the icon's atlas name; the sprite name alone
		// changes the picture.
		if(string.IsNullOrEmpty(strAtlas) == false)
		{
			if(m_SpriteIcon != null)
			{
				strAtlas = m_SpriteIcon.atlas.name;
			}
		}
		// A null or empty sprite name leaves the current picture as it is.
		if(string.IsNullOrEmpty(strSprite) == true)
		{
			return;
		}
		m_SpriteIcon.spriteName = strSprite;
	}
	//--------------------------------------------------
	public void SetLabelText(string strText)
	{
		if(m_LabelID != null)
		{
			m_LabelID.text = strText;
		}
	}
}
