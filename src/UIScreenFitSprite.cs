#if !BATTLE_SERVER

using UnityEngine;

/// <summary>
/// スクリーンフィッティングスプライト.
/// </summary>
[RequireComponent(typeof(UISprite))]
[ExecuteInEditMode]
public class UIScreenFitSprite : MonoBehaviour
{

	// 初期化
	protected void Start ()
	{
		FitTextureToScreen();
	}

	/// <summary>
	/// テクスチャをスクリーンにフィットさせる.
	/// </summary>
	private void FitTextureToScreen()
	{
		int height = Screen.height;
		int width = Screen.width;

		// 各種スプライトのスケール設定
		UIRoot root = this.GetUIRoot(transform);
		if (root != null)
		{
			float rate = (float)root.manualHeight / (float)root.manualWidth;
			float scrRate = (float)height / (float)width;
			float scaleY = 1;

			if (height == 0 || width == 0)
			{
				return;
			}
			//HOME基準以下にはならないように.
			scaleY = scrRate / rate;
			if (scaleY < 1.0f) {
				scaleY = 1.0f;
			}
			float AspectScale = Mathf.Ceil(scaleY * root.manualHeight);

			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null)
			{
				sprite.height = (int)AspectScale;
				sprite.width = root.manualWidth;
			}
		}
	}

	public UIRoot GetUIRoot(Transform cTrn)
	{
		UIRoot cUIRoot = cTrn.GetComponent<UIRoot>();
		if (cUIRoot != null)
		{
			return cUIRoot;
		}
		if (cTrn.parent != null)
		{
			return GetUIRoot(cTrn.parent);
		}
		else
		{
			return null;
		}
	}

}
#endif
