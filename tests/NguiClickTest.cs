using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>A click reaches a UIPartsBase screen's OnClick_* handler by the button's name.</summary>
public class NguiClickTest
{
	[Fact]
	public void ClickOnButtonNamedOkReachesTheScreensOnClickOkUnlessLocked()
	{
		Engine.Reset();
		GameObject cButton = null;
		// The button is a child of the screen before it wakes, as in the prefab; Awake wires it (SetupUIButton).
		UITitle cTitle = Engine.CreateBootObject("UITitle", c =>
		{
			if (c is UITitle)
			{
				cButton = new GameObject("Button_OK");
				cButton.transform.parent = c.transform;
				cButton.AddComponent<UIButton>();
			}
		}, typeof(UITitle)).GetComponent<UITitle>();
		Engine.CreateBootObject("NGUICamera", typeof(UICamera));
		Engine.RunFrame();      // Start, then LateUpdate clears the same-frame click flag
		cTitle.StartAcqLogo();
		var cScene = (GameObject)typeof(UITitle).GetField("m_ButtonScene", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(cTitle);
		Assert.True(cScene.activeSelf);

		cTitle.SetLockClick(true);
		Assert.True(UICamera.Click(cButton));
		Assert.False(cTitle.IsTouchStart());

		cTitle.SetLockClick(false);
		Assert.True(UICamera.Click(cButton));
		Assert.True(cTitle.IsTouchStart());
		Assert.False(cScene.activeSelf);
		Engine.Reset();
	}
}
