/*
 * Adds no members; it only derives a distinct type from SceneObject.
 */
using UnityEngine;

public class SceneMMBase : SceneObject {
}
