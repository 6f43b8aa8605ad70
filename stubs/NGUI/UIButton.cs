// Stand-in for the NGUI plug-in's UIButtonColor and UIButton, written from how the game uses them.
// A click reaches a button through UICamera.Click, which sends it OnClick; the button then runs its onClick list.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	[SerializeField] Color mDefaultColor = Color.white;
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	/// <summary>Colour of the button when it can be pressed.</summary>
	public Color defaultColor { get { return mDefaultColor; } set { mDefaultColor = value; } }
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string hoverSprite;
	public string disabledSprite;
	[SerializeField] string mNormalSprite;
	[SerializeField] bool mInteractive = true;

	/// <summary>Sprite shown while the button can be pressed.</summary>
	public string normalSprite { get { return mNormalSprite; } set { mNormalSprite = value; ShowState(); } }

	/// <summary>Whether a click runs onClick: the component is enabled and the button was not switched off.</summary>
	public bool isEnabled
	{
		get { return enabled && mInteractive; }
		set { mInteractive = value; ShowState(); }
	}

	/// <summary>Puts the sprite of the state (normal or disabled) on the button's own UISprite.</summary>
	void ShowState()
	{
		UISprite sprite = GetComponent<UISprite>();
		string name = isEnabled ? mNormalSprite : disabledSprite;
		if (sprite != null && !string.IsNullOrEmpty(name)) sprite.spriteName = name;
	}

	/// <summary>Sent by UICamera when the button is clicked.</summary>
	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}
