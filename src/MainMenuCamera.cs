using UnityEngine;

/// <summary>
/// メニュー内のカメラクラス
/// </summary>
public class MainMenuCamera : MonoBehaviourSceneSingleton<MainMenuCamera>
{
}
