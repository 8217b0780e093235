/*
 * Holds two inspector-set lists, positions and availability flags, with no logic of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_CharacterDrawer : MonoBehaviour{
    
    public List<Vector2> positionList;
    public List<bool> availabilityList;

}
