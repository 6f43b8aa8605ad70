// Stand-in for the NGUI plug-in's UIPanel, UIRoot, UIScrollView and UIDragObject.
// Written from how the game uses them: they keep their values; with nothing drawn there is no clipping,
// content bounds or drag momentum to work on. UIDragObject moves its target by the drag.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] Vector4 mClipRegion;

	/// <summary>Clip rectangle: centre x, y, width, height.</summary>
	public Vector4 baseClipRegion { get { return mClipRegion; } set { mClipRegion = value; } }

	/// <summary>Rebuilds the draw calls; nothing is drawn here.</summary>
	public void Refresh() { }
}

public class UIRoot : MonoBehaviour
{
	// The game's layouts are made for 640 x 960 (UtilityManager.s_nNGUIScreenWidth/Height).
	public int manualWidth = 640;
	public int manualHeight = 960;
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>Scrolls to a relative place in the content; there are no content bounds here, so nothing moves.</summary>
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars) { }

	/// <summary>Back to the start of the content.</summary>
	public void ResetPosition() { SetDragAmount(0f, 0f, false); }

	/// <summary>Pulls the content back inside the view; returns whether it moved (without bounds it never does).</summary>
	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical) { return false; }
}

public class UIDragObject : MonoBehaviour
{
	/// <summary>What the drag moves.</summary>
	public Transform target;
	/// <summary>How much of the drag each axis takes: (1, 0, 0) moves along x alone.</summary>
	public Vector3 dragMovement = Vector3.one;

	/// <summary>
	/// Sent by UICamera while a finger that pressed this object moves, with the move in screen pixels: the
	/// target moves by it in its parent's space, a pixel to a unit as under a pixel-perfect UIRoot.
	/// </summary>
	void OnDrag(Vector2 delta)
	{
		if (enabled && target != null) target.localPosition += Vector3.Scale(new Vector3(delta.x, delta.y, 0f), dragMovement);
	}

	/// <summary>Stops the movement left over from a drag; the target moves only while dragged, so none is left.</summary>
	public void CancelMovement() { }
}
