/*
 * Holds per-ball state flags, an integer id and a stored radius as plain fields behind public
 * properties. The setters only assign and do no checks, so the meaning and consistency of these
 * values rest on the scripts that set and read them.
 */
using UnityEngine;

public class Ball : MonoBehaviour {

    public bool ShootedInTimer
    {
        get
        {
            return shootedInTimer;
        }

        set
        {
            shootedInTimer = value;
            }
    }

    public bool Scored
    {
        get
        {
            return scored;
        }

        set 
        {
         

            scored = value;

            }
    }

    public bool Thrown
    {
        get
        {
            return thrown;
        }

        set
        {
            thrown = value;
        }
    }

    public bool Picked
    {
        get
        {
            return picked;
        }

        set
        {
            picked = value;
        }
    }

    public int Id
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
    }

    public bool CanPickUp
    {
        get
        {
            return canPickUp;
        }

        set
        {
            canPickUp = value;
        }
    }

    public bool HitToBank
    {
        get
        {
            return hitToBank;
        }

        set
        {
            hitToBank = value;
        }
    }

    /// <summary>
    /// Nothing in this class reads or writes a collider. The value is whatever a caller last
    /// stored, and 0 until then.
    /// </summary>
    public float PrevColliderRadius
    {
        get
        {
            return prevColliderRadius;   
        }

        set 
        { 
            prevColliderRadius = value;
        }
    }

    /// <summary>
    /// A new ball starts with every flag false. A ball that is reused keeps its earlier values
    /// until some caller resets each one.
    /// </summary>
    bool shootedInTimer = false;
    bool scored         = false;
    bool thrown         = false;
    bool picked         = false;

    /// <summary>
    /// The default of 0 can't be told apart from an id that was set to 0.
    /// </summary>
    int id              =   0;

	
    bool canPickUp      = false;
    bool hitToBank      = false;

    float prevColliderRadius    = 0.0f;
    
	void Start () 
    {	
	}
}
