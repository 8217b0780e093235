/*
 * Manages one tab of the character drawer. All enabled tabs subscribe HidePanel to the shared
 * static ChangeTabEvent. Activating a tab raises the event, so every tab, this one included, drops
 * to sorting order -6. This tab then moves to order 0, sets the background sprite, marks itself
 * active and sends its number to its six slots.
 */
using UnityEngine;

public class UI_CharacterDrawer_Tab : MonoBehaviour
{

    public int tabNumber;

    public SpriteRenderer mySpriteRenderer;
    public AudioSource myAudioSource;

    public Sprite backgroundSprite;
    public SpriteRenderer backgroundSpriteRenderer;

    public bool isActiveTab;

    public UI_CharacterDrawer_Slot Slot01;
    public UI_CharacterDrawer_Slot Slot02;
    public UI_CharacterDrawer_Slot Slot03;
    public UI_CharacterDrawer_Slot Slot04;
    public UI_CharacterDrawer_Slot Slot05;
    public UI_CharacterDrawer_Slot Slot06;

    #region INITIALISE OPEN AND CLOSE EVENTS

    public delegate void ChangeTabDelegate();
    /// <summary>
    /// Static, so one invocation list spans every tab. Raising it from any tab hides all the tabs
    /// that are currently enabled.
    /// </summary>
    public static event ChangeTabDelegate ChangeTabEvent;

    void OnEnable()
    {
        ChangeTabEvent += HidePanel;
    }

    void OnDisable()
    {
        ChangeTabEvent -= HidePanel;
    }

    void Start()
    {
        if (isActiveTab)
        {
            // Raised before this tab's own settings, because its own HidePanel handler would
            // otherwise reset them.
            ChangeTabEvent(); 
            mySpriteRenderer.sortingOrder = 0;
            backgroundSpriteRenderer.sprite = backgroundSprite;
            isActiveTab   = true;
            UpdateSlots();
        }
    }

    #endregion


    /// <summary>
    /// Only tab 1 becomes active here, and every other tab just clears its active flag. Unlike
    /// ShowPanel, this plays no sound.
    /// </summary>
    public void OpenCD()
    {
        if (tabNumber == 1)
        {
            ChangeTabEvent();
            mySpriteRenderer.sortingOrder = 0;
            backgroundSpriteRenderer.sprite = backgroundSprite;
            isActiveTab = true;
            UpdateSlots();
        }
        else
        {
            isActiveTab = false;
        }
    }


    public void ShowPanel()
    {
        ChangeTabEvent();
        mySpriteRenderer.sortingOrder = 0;
        backgroundSpriteRenderer.sprite = backgroundSprite;
        myAudioSource.Play();
        isActiveTab = true;
        UpdateSlots();
    }

    public void HidePanel()
    {
        // -6 places an inactive tab behind the active one, which sits at 0.
        mySpriteRenderer.sortingOrder = -6;
        isActiveTab = false;
    }

    void UpdateSlots()
    {
        Slot01.ChangeTab(tabNumber);
        Slot02.ChangeTab(tabNumber);
        Slot03.ChangeTab(tabNumber);
        Slot04.ChangeTab(tabNumber);
        Slot05.ChangeTab(tabNumber);
        Slot06.ChangeTab(tabNumber);
    }

    public void AnimateTab()
    {
        GetComponentInChildren<ParticleSystem>().Play();
    }
}
