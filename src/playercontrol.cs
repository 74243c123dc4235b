/*
 * Moves the player forward while the mouse button is held, steering toward the mouse movement.
 * Each release starts a short dash and plays the next of four attack animations. While the dash
 * runs, killmove is set, so touching a "bots" object makes it fall down. Bots call botspunch and
 * botsnopunch to start or cancel a 3.3-second countdown that ends in death. More than 15 blade
 * hits also kill the player, and contiue revives them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class playercontrol : MonoBehaviour
{
    /// <summary>
    /// Latch so that "run" triggers once per press; timereset re-arms it.
    /// </summary>
    public bool anima; 
    public bool move;
    public bool killmove;
    public bool alive;
    public bool punch;
    public float timeofmove;
    public float puchtime;
    public float time;
    public int whichanimation;
    public Rigidbody player; 
    public GameObject playerdied; 
    public Animator playeranimation; 
    public CapsuleCollider bodyCollider; 
    public int blade; 

    void Start()
    {
        this.blade = 0;
        time = 1;
        anima = true;
        alive = true;
        punch = false;  
        puchtime = 3.3f;
        whichanimation = 0;
        timeofmove = 0.3f;
        bodyCollider = this.GetComponent<CapsuleCollider>();
        // As a trigger the collider raises OnTriggerEnter without blocking bots or blades.
        bodyCollider.isTrigger = true;
        playerdied.SetActive(false);
        player = GetComponent<Rigidbody>();
        playeranimation = GetComponent<Animator>();
        
        





    }

    public void Update()
    {
        if (Input.GetMouseButton(0) & anima)
        {
           playeranimation.SetTrigger("run");
            anima = false; // animatiaon
            
            
        }
        if (Input.GetMouseButtonUp(0) && alive)
        {

            move = true; // move
     
          #region
            // Cycles through 1 to 4. The fourth release plays "d" and resets the counter to 0, so
            // the fifth release plays "a" again.
            whichanimation++;
            if (whichanimation == 1)
            {
                playeranimation.SetTrigger("a");
                Audiomanager.Instance.a();
            }


            else if (whichanimation == 2)
            {
                playeranimation.SetTrigger("b");
                Audiomanager.Instance.b();
            }


            else if (whichanimation == 3)
            {
                playeranimation.SetTrigger("c");
                Audiomanager.Instance.a();
            }


            else if (whichanimation == 4)
            {
                playeranimation.SetTrigger("d");
                Audiomanager.Instance.b();
                whichanimation = 0;
            }
            #endregion

        }
        if (punch)
        {
            // The countdown only drains while punch stays true; botsnopunch sets it back to 3.3
            // seconds.
            puchtime -= Time.deltaTime;
            if (puchtime <= 0)
            {
                playerdied.SetActive(true);
                punch = false;
                alive = false;
            }
        }


    }

    private void FixedUpdate()
    {
        if (Input.GetMouseButton(0))
        {
            if (alive)
            {
                // This local vector is separate from the move field and holds the mouse delta
                // mapped onto the ground plane.
                Vector3 move = Vector3.forward * Input.GetAxis("Mouse Y") + Vector3.right * Input.GetAxis("Mouse X");

                transform.Translate(Vector3.forward * 15 * Time.deltaTime); // playerr
                // Quaternion.LookRotation needs a non-zero direction, so turning is skipped when
                // the mouse is still.
                if (move != Vector3.zero)
                {
                    transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(move), 10 * Time.deltaTime);
                }
                   
            }
            else // if player is dead
            {
                // While dead with the button held, after one second the body is pushed backward,
                // alive is set true again and the timer is restored.
                time -= Time.deltaTime;
                if (time <= 0)
                {
                    player.AddForce(Vector3.back * 500.0f * Time.deltaTime, ForceMode.VelocityChange);
                    alive = true;
                    time = 1.0f;
                }

            }

        }
        // A dash lasts timeofmove, 0.3 seconds, adding forward force every physics step until
        // timereset ends it.
        if (move) // player is moving
        {
            killmove = true;
            player.AddForce(transform.forward * 250.0f * Time.deltaTime, ForceMode.VelocityChange);

            timeofmove -= Time.deltaTime;
            if (timeofmove <= 0)
            {
                timereset();

            }

        }
        if (!move)
        {

            // Clearing the velocity stops leftover dash momentum, so outside a dash only Translate
            // moves the player.
            player.velocity = Vector3.zero;
        }


    }
    /// <summary>
    /// Ends the dash and re-arms the run animation. It also cancels any punch countdown through
    /// botsnopunch.
    /// </summary>
    public void timereset()
    {

        botsnopunch();
        timeofmove = 0.3f;
        move = false;
        anima = true;
        killmove = false;

    }

    public void OnTriggerEnter(Collider other)
    {




        if (other.gameObject.tag == "bots")
        {
            // Bots fall down only when touched during a dash.
            if (killmove)
            {

                if (other.gameObject.GetComponent<BotController>() != null)
                {
                    other.gameObject.GetComponent<BotController>().falldown();
                }
                else if (other.gameObject.GetComponent<bladesender>() != null)
                {
                 other.gameObject.GetComponent<bladesender>().falldown();
                }

            }
            

        }


        if (other.gameObject.tag == "blade")
        {
            blade++;
            // The sixteenth blade hit kills the player.
            if (blade > 15)
            {

                playerdied.SetActive(true);
                alive = false;
            }
        }

    }
    public void botspunch()
    {
        punch = true;
    }
    public void botsnopunch()
    {
        punch = false;
        puchtime = 3.3f;
    }
    /// <summary>
    /// Hides the death panel and marks the player alive, leaving the blade count and punch state as
    /// they are.
    /// </summary>
    public void contiue()
    {
        playerdied.SetActive(false);
        alive = true;
     

    }



}
