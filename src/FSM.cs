/*
 * Keeps one FSM across scene loads. The first instance to wake becomes instance and survives
 * loads, and later copies destroy their own object. It also holds shared counts and persistence
 * flags.
 */
using UnityEngine;

public class FSM : MonoBehaviour {
	public static FSM instance;
	public static int dollCount;
	public static int propCount;

	[Header ("Persistence Settings")]
	public bool enablePropPersistence;
	public bool enableDollPersistence;
    public bool cameraIsMoving;

    void Awake()    {
        // Making this class a singleton
        if (instance == null)           {
            DontDestroyOnLoad(this.gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

    }

}
