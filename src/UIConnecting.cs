/*
 * Defines a MonoBehaviour with no members, so attaching it to a GameObject adds no behavior.
 */
using UnityEngine;

public class UIConnecting : MonoBehaviour {
}
