using UnityEngine;
using UnityEngine.SceneManagement;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]

// This is where we will insert what we want to remember
public class DollData
{
    // location data (level, position, sorting layer name, order in layer)
    public int level;
    public Vector3 position;
    public string sortingLayerName;
    public int myOrderInLayer;

    // costume
    public int costumeIndex;

    public bool isInCharacterDrawer;
}
