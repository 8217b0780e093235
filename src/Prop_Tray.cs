/*
 * A tray that, on its first selection only, clones a tray prefab at its own starting position,
 * registers it with PERSIST_PROPS, parents it and tags it with the scene's build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Prop_Tray : MonoBehaviour {

    bool oneUse;

    public GameObject clonedTray;

    Vector3 spawnLocation;

    private GameObject newTray;

    void Awake()
    {
        // Captured in Awake, so the clone appears where this tray started even if it has since
        // moved.
        spawnLocation = transform.position;
        oneUse = true;
    }

    public void OnSelect()
    {
        if (oneUse)
        {
            newTray = Instantiate(clonedTray, spawnLocation, Quaternion.identity);
            PERSIST_PROPS.instance.allProps.Add(newTray);

            newTray.transform.parent = PERSISTENCE.instance.PropsParent;
            newTray.GetComponent<Prop_Controller>().propIsOnLevel = SceneManager.GetActiveScene().buildIndex;

            // Reveals the child sprite; oneUse then blocks any further clones.
            GetComponentInChildren<SpriteRenderer>().enabled = true;
            oneUse = false;
        };
    }
}
