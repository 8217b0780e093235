/*
 * Data only: an edge position and whether it is a left or right edge.
 */
using UnityEngine;

public class ENV_SurfaceEdge : MonoBehaviour {
	
	public enum Side {Right, Left };

	public Vector2 edgePosition;
	public Side thisSide;
}
