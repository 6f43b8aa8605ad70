using UnityEngine;

/// <summary>
/// NGUIカメラクラス（リソース取得方法が異なる為これで定義）
/// </summary>
public class NGUICamera : MonoBehaviourSingleton<NGUICamera>
{
}
