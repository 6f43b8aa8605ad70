using UnityEngine;

/// <summary>
/// Boot scene that waits for the scene to be enabled, then starts the app exactly once.
/// </summary>
class SceneAppStart : SceneObject {
    private bool m_bSceneEnable = false;
    private bool m_bSceneChange = false;

    protected override void Awake () {
		base.Awake();
	}
	// Use this for initialization
	protected void Start () {
	}

    // Update is called once per frame
    protected void Update() {
        // The change flag stops StartApp from running again on later frames while the title scene
        // loads.
        if (m_bSceneEnable && !m_bSceneChange) {
            StartApp();
            m_bSceneChange = true;
        }
	}

    /// <summary>
    /// Sceneが有効になった
    /// </summary>
    public override void OnEnableScene() {
        m_bSceneEnable = true;
    }

    /// <summary>
    /// Sceneが無効になった
    /// </summary>
    public override void OnDisableScene() {
    }

    /// <summary>
    /// アプリ起動
    /// </summary>
    protected void StartApp() {
		// Parameters are reset before the title scene loads, so the title sees fresh values.
		Application.backgroundLoadingPriority = ThreadPriority.Normal;
		System.GC.Collect();
        GameParam.InitParam();
        SceneManager.ChangeScene("SceneTitle");
    }


}
