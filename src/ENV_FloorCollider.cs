/*
 * Data only: a collides-with choice and a floor level that defaults to 1.
 */
using UnityEngine;

public class ENV_FloorCollider : MonoBehaviour {
    public enum FloorCollidesWith { Both, Doll, Prop }

    public FloorCollidesWith collidesWith;
    public int floorColliderLevel = 1;
}
