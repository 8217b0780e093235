/*
 * Opens and closes a drawer of four tabs. Each call either hides all four tab sprites and their
 * colliders or shows them, and isOpen records which state is current.
 */
using UnityEngine;

public class Character_Drawer : MonoBehaviour
{
    public bool isOpen;//Wether the drawer is open or closed

    public SpriteRenderer Tab01; //Tabs for the Character Drawer
    public SpriteRenderer Tab02;
    public SpriteRenderer Tab03;
    public SpriteRenderer Tab04;

    public BoxCollider2D TabCollider01;
    public BoxCollider2D TabCollider02;
    public BoxCollider2D TabCollider03;
    public BoxCollider2D TabCollider04;

    void Awake()
    {
        // Every drawer starts closed, so the first ActivateCharacterDrawer call opens it.
        isOpen = false;
    }

    public void ActivateCharacterDrawer()
    {
        if(isOpen == true)
        {
            Tab01.enabled = false;
            Tab02.enabled = false;
            Tab03.enabled = false;
            Tab04.enabled = false;
            TabCollider01.enabled = false;
            TabCollider02.enabled = false;
            TabCollider03.enabled = false;
            TabCollider04.enabled = false;
            isOpen = false;
        }
        else if(isOpen == false)
        {
            // On opening, the first tab's UI_CharacterDrawer_Tab runs OpenCD before any tab is
            // shown, so Tab01's GameObject must carry that component.
            Tab01.gameObject.GetComponent<UI_CharacterDrawer_Tab>().OpenCD();
            Tab01.enabled = true;
            Tab02.enabled = true;
            Tab03.enabled = true;
            Tab04.enabled = true;
            TabCollider01.enabled = true;
            TabCollider02.enabled = true;
            TabCollider03.enabled = true;
            TabCollider04.enabled = true;
            isOpen = true;
        }
    }
}
