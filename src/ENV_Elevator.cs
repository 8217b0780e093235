/*
 * Stores the travel direction while the elevator door animation plays, then passes the scene
 * change to the up or down button that matches it.
 */
using UnityEngine;

public class ENV_Elevator : MonoBehaviour
{
    public Animator myAnimator;
    public UI_SceneChange UpButton;
    public UI_SceneChange DownButton;
    public UI_SceneChange.ElevatorDirection direction;

    public void CloseDoors(UI_SceneChange.ElevatorDirection newDirection)
    {
        direction = newDirection;
        myAnimator.SetTrigger("Close");
    }

    public void ChangeScene()
    {
        // Does nothing unless CloseDoors has set up or down.
        if(direction == UI_SceneChange.ElevatorDirection.up)
        {
            UpButton.ChangeScene();
        }
        else if (direction == UI_SceneChange.ElevatorDirection.down)
        {
            DownButton.ChangeScene();
        }
    }


}
