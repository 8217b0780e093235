/*
 * Holds an inspector integer, propNumber; Start does nothing.
 */
using UnityEngine;

public class newScript : MonoBehaviour
{
    // Variables
    public int propNumber;
    

	void Start ()
    {
    }
}
