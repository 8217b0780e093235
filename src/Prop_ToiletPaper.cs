/*
 * A toilet paper sheet that re-finds its holder from the PERSISTENCE singleton after every scene
 * load, based on which of four positions it belongs to. The first selection while that holder is
 * not empty dispenses a sheet and reveals the child sprite.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Prop_ToiletPaper : MonoBehaviour {

    bool inHolder;

    public ENV_ToiletRollHolder myToiletRollHolder;
    public ENV_ToiletRollHolder.toiletRollHolder positionOfHolder;

    void OnEnable()
    {
        // The subscription is tied to enable and disable, so a disabled sheet does not receive
        // scene-load callbacks.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        // An enum value not listed here leaves myToiletRollHolder unchanged.
        switch (positionOfHolder)
        {
            case ENV_ToiletRollHolder.toiletRollHolder.upstairsLeft:
                myToiletRollHolder = PERSISTENCE.instance.toiletRollHolderUpstairsLeft;
                break;

            case ENV_ToiletRollHolder.toiletRollHolder.upstairsRight:
                myToiletRollHolder = PERSISTENCE.instance.toiletRollHolderUpstairsRight;
                break;

            case ENV_ToiletRollHolder.toiletRollHolder.downstairsLeft:
                myToiletRollHolder = PERSISTENCE.instance.toiletRollHolderDownstairsLeft;
                break;

            case ENV_ToiletRollHolder.toiletRollHolder.downstairsRight:
                myToiletRollHolder = PERSISTENCE.instance.toiletRollHolderDownstairsRight;
                break;
        }
    }

    void Awake()
    {
        inHolder = true;
    }

    public void OnSelect()
    {
        // myToiletRollHolder must be set, either in the inspector or by a scene load, before the
        // first selection.
        if (inHolder && !myToiletRollHolder.empty)
        {
            myToiletRollHolder.DispenseSheetOfToiletPaper();
            GetComponentInChildren<SpriteRenderer>().enabled = true;
            inHolder = false;
        };
    }
}
