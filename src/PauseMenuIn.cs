using UnityEngine;

/// <summary>
/// This class controls the exact flying of paused menu ur the initial point.
/// </summary>

public class PauseMenuIn : MonoBehaviour {	

    /// <summary>
    /// Not used; per-frame movement comes from menuMoveSpeed.
    /// </summary>
    const float animSpeed = 10.0f;              //speed of flying animation.
    public int animationStart = 0;              //1 = fly menu to screen    2 = fly menu from screen
    public float animationInEndPosition;        //position while flying menu to screen end
    public float animationOutEndPosition;       //position while flying menu to screen out
    public float menuMoveSpeed;

    void Start () 
    {
    }

    /// <summary>
    /// Moves by menuMoveSpeed each frame, so the speed depends on frame rate. Example: speed 0.5 at
    /// 60 fps moves 30 units a second.
    /// </summary>
    void Update () 
    {
        if(animationStart == 1)         //1 is for flying menu in to screen.
        {
            // Snaps to the end position so an overshoot from the last step never stays visible.
            if(this.transform.position.y <= animationInEndPosition)
            {
                animationStart = 0;
                this.transform.position = new Vector3(transform.position.x, animationInEndPosition, transform.position.z);
            }
            else
                this.transform.position = new Vector3(transform.position.x, transform.position.y - menuMoveSpeed, transform.position.z);
        }
        else if(animationStart == 2)    //this is to remove menu from screen.
        {
            // The out position is not snapped; the menu is simply deactivated once it reaches or
            // passes it.
            if(this.transform.position.y >= animationOutEndPosition)
            {
                animationStart = 0;
                this.gameObject.SetActive(false);
            }
            else
                this.transform.position = new Vector3(transform.position.x, transform.position.y + menuMoveSpeed, transform.position.z);
        }
        
    }
}
