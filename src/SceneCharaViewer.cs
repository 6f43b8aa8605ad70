/*
 * Declares a scene type deriving from SceneObject that adds no members.
 */
using UnityEngine;

public class SceneCharaViewer : SceneObject
{
}
