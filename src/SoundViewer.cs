/*
 * Provides a debug panel for trying out sounds. One row selects and plays or stops BGM with a fade
 * time, and five rows each pick and play a sound effect on their own. Start copies both sound
 * enums into arrays so the rows can step through them by index. Update resizes the controls from
 * the screen size, and OnGUI draws the rows and calls SoundManager. Each SE row keeps the handle
 * returned by its last play so it can stop that sound.
 */
using UnityEngine;

public class SoundViewer : MonoBehaviour
{
	private const int SE_COUNT = 5;
	private const int FAST_STEP = 5;
	/// <summary>
	/// UpdateGUISize recomputes these sizes each frame. At 1280 by 720 the base height is 72,
	/// select buttons are 128 wide and 72 high, the fade label is 256 wide and the slider is 36
	/// high.
	/// </summary>
	private static float BUTTON_BASE_H = 0;	// これに対して各ボタンは比率でサイズを決める
	private static float SELECT_BUTTON_W;
	private static float SELECT_BUTTON_H;
	private static float FADE_SLIDER_LABEL_W;
	private static float FADE_SLIDER_H;

	SoundLabel.BGM[] m_BgmEnums;
	SoundLabel.SE[] m_SeEnums;
	int m_SelectBGM;	// m_BgmEnumsの要素番号
	float m_BGMFadeSec;
	int[] m_SelectSE = new int[SE_COUNT];	// m_SeEnumsの要素番号
	uint[] m_SeHandle = new uint[SE_COUNT];	// SoundManagerが返してくるSEの管理番号

	void Start()
	{
		int i = 0;

		// enumから列挙体の配列を生成
		System.Array bgmArray = System.Enum.GetValues(typeof(SoundLabel.BGM));
		i = 0;
		// Enum.GetValues returns an untyped System.Array, so each value is copied into a typed
		// array for indexed access.
		m_BgmEnums = new SoundLabel.BGM[bgmArray.Length];
		foreach(SoundLabel.BGM anEnum in bgmArray){
			m_BgmEnums[i++] = anEnum;
		}
		System.Array seArray = System.Enum.GetValues(typeof(SoundLabel.SE));
		i = 0;
		m_SeEnums = new SoundLabel.SE[seArray.Length];
		foreach(SoundLabel.SE anEnum in seArray){
			m_SeEnums[i++] = anEnum;
		}
	}

	void Update()
	{
		UpdateGUISize();
	}

	void OnGUI()
	{
		GUIStyle labelStyle = DBGFont.EasyGetLabelStyle();
		GUIStyle buttonStyle = DBGFont.EasyGetButtonStyle();
		GUILayout.BeginVertical();
			
			// BGM
			GUILayout.Label("==== BGM ====", labelStyle);
			// フェードスライダー
			GUILayout.BeginHorizontal(GUILayout.Width(Screen.width));
				GUILayout.Label(
					"BGMFadeSec\n"+m_BGMFadeSec,
					labelStyle,
					GUILayout.Width(FADE_SLIDER_LABEL_W),
					GUILayout.Height(FADE_SLIDER_H)
				);
				// The fade time ranges from 0 to 5 seconds and is passed to the BGM play call
				// below.
				m_BGMFadeSec = GUILayout.HorizontalSlider(
					m_BGMFadeSec,
					0f,
					+5f,
					GUILayout.Height(FADE_SLIDER_H)
				);
			GUILayout.EndHorizontal();
			// 操作ボタン
			GUILayout.BeginHorizontal(GUILayout.Width(Screen.width));
				if(GUILayout.Button("<<", buttonStyle,
					GUILayout.Width(SELECT_BUTTON_W),
					GUILayout.Height(SELECT_BUTTON_H)
				)){
					m_SelectBGM--;
					// Clamping keeps the index inside the enum array, so stepping stops at the
					// first or last BGM instead of wrapping.
					m_SelectBGM = Mathf.Clamp(m_SelectBGM, 0, m_BgmEnums.Length-1);
				}
				if(GUILayout.Button(
					m_BgmEnums[m_SelectBGM].ToString(),
					buttonStyle,
					GUILayout.Height(SELECT_BUTTON_H)
				)){
					SoundManager.EasyPlayBGM(m_BgmEnums[m_SelectBGM], true, m_BGMFadeSec, 0f);
				}
				if(GUILayout.Button("X", buttonStyle,
					GUILayout.Width(SELECT_BUTTON_W),
					GUILayout.Height(SELECT_BUTTON_H)
				)){
					SoundManager.EasyStopBGM(0f);
				}
				if(GUILayout.Button(">>", buttonStyle,
					GUILayout.Width(SELECT_BUTTON_W),
					GUILayout.Height(SELECT_BUTTON_H)
				)){
					m_SelectBGM++;
					m_SelectBGM = Mathf.Clamp(m_SelectBGM, 0, m_BgmEnums.Length-1);
				}
			GUILayout.EndHorizontal();
			
			// SE
			GUILayout.Label("==== SE ====", labelStyle);
			// 操作ボタン
			for(int i = 0; i < SE_COUNT; ++i){
				GUILayout.BeginHorizontal(GUILayout.Width(Screen.width));
					if(GUILayout.Button("|<<", buttonStyle,
						GUILayout.Width(SELECT_BUTTON_W),
						GUILayout.Height(SELECT_BUTTON_H)
					)){
						m_SelectSE[i] -= FAST_STEP;
						// The fast buttons jump FAST_STEP entries and then clamp: with 12 effects,
						// index 9 plus 5 gives 14, which is clamped to 11.
						m_SelectSE[i] = Mathf.Clamp(m_SelectSE[i], 0, m_SeEnums.Length-1);
					}
					if(GUILayout.Button("<<", buttonStyle,
						GUILayout.Width(SELECT_BUTTON_W),
						GUILayout.Height(SELECT_BUTTON_H)
					)){
						m_SelectSE[i]--;
						m_SelectSE[i] = Mathf.Clamp(m_SelectSE[i], 0, m_SeEnums.Length-1);
					}
					if(GUILayout.Button(
						m_SeEnums[m_SelectSE[i]].ToString(),
						buttonStyle,
						GUILayout.Height(SELECT_BUTTON_H)
					)){
						// The row's previous effect is stopped before a new one starts, so the row
						// tracks only its latest effect, and the new handle replaces the old.
						SoundManager.EasyStopSE(m_SeHandle[i], 0f);
						m_SeHandle[i] = SoundManager.EasyPlaySE(m_SeEnums[m_SelectSE[i]], null, false, 0f);
					}
					if(GUILayout.Button("X", buttonStyle,
						GUILayout.Width(SELECT_BUTTON_W),
						GUILayout.Height(SELECT_BUTTON_H)
					)){
						SoundManager.EasyStopSE(m_SeHandle[i], 0f);
						// The handle is reset to 0 after stopping, the same value it holds before
						// anything is played.
						m_SeHandle[i] = 0;
					}
					if(GUILayout.Button(">>", buttonStyle,
						GUILayout.Width(SELECT_BUTTON_W),
						GUILayout.Height(SELECT_BUTTON_H)
					)){
						m_SelectSE[i]++;
						m_SelectSE[i] = Mathf.Clamp(m_SelectSE[i], 0, m_SeEnums.Length-1);
					}
					if(GUILayout.Button(">>|", buttonStyle,
						GUILayout.Width(SELECT_BUTTON_W),
						GUILayout.Height(SELECT_BUTTON_H)
					)){
						m_SelectSE[i] += FAST_STEP;
						m_SelectSE[i] = Mathf.Clamp(m_SelectSE[i], 0, m_SeEnums.Length-1);
					}
				GUILayout.EndHorizontal();
			}
		GUILayout.EndVertical();
	}

	private void UpdateGUISize()
	{
		// 基本になるボタン高さ（画面がデカくなっても、見栄えが悪くならない程度に調整が必要
		BUTTON_BASE_H = 0.1f * Screen.height;
		SELECT_BUTTON_W = 0.1f * Screen.width;
		SELECT_BUTTON_H = BUTTON_BASE_H;
		FADE_SLIDER_LABEL_W = 0.2f * Screen.width;
		FADE_SLIDER_H = BUTTON_BASE_H * 0.5f;
	}
}
