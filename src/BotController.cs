/*
 * Drives an enemy that stays idle until the player comes within 15 units, then turns toward the
 * player and chases them with its NavMeshAgent. Within 4.5 units it stops and kicks. At 4.5 units
 * or more it runs again. Each switch between the two states also tells the player's playercontrol
 * to start or cancel its punch countdown. Shortly after Start the enemy adds itself to the
 * sliderbar total. falldown reports its death to that counter, and Update then slides it backward
 * for half a second before a coroutine destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
public class BotController : MonoBehaviour
{
    GameObject player;
    Animator botanimation;
    bool alive;
    bool run;
    bool onrun;
    /// <summary>
    /// One-shot latch, so the first-sighting block runs only once.
    /// </summary>
    bool onruning;
    /// <summary>
    /// runcalled and punchcalled alternate, so each trigger and player call fires once per switch
    /// rather than every frame.
    /// </summary>
    bool runcalled;
    bool punchcalled;
    /// <summary>
    /// Seconds left of the backward slide after death.
    /// </summary>
    float time;
    Rigidbody bot;
    public sliderbar botCounter;
    public NavMeshAgent navAgent;


    void Start()
    {
        navAgent = this.GetComponent<NavMeshAgent>();
        botCounter = GameObject.Find("Slider").GetComponent<sliderbar>();
   

        bot = this.GetComponent<Rigidbody>();
        time = 0.5f;
        alive = true;
        runcalled = true;
        onruning = true;
        punchcalled = true;
        botanimation = this.GetComponent<Animator>();
        player = GameObject.Find("player");
        // sliderbar.Start zeroes countofbots, so the increment is delayed to land after that
        // reset.
        StartCoroutine(add());

    }
    IEnumerator add()
    {
        yield return new WaitForSeconds(0.15f);
        botCounter.addmaxbotcount();

    }

    void Update()
    {
        if (alive)
        {
            // For example, a bot 14 units away starts chasing, while one at 16 stays idle.
            if (Vector3.Distance(this.transform.position, player.transform.position) <= 15 && onruning)
            {

                botanimation.SetTrigger("run");
                onruning = false;
                run = true;
                onrun = true;
            }
            if (onrun)
            {
                // At 5 units the bot keeps chasing; at 4 it stops and kicks.
                if (Vector3.Distance(this.transform.position, player.transform.position) >= 4.5f)
                {
                    if (runcalled)
                    {
                        punchcalled = true;
                        runcalled = false;
                        botanimation.SetTrigger("run");
                        // Cancels the player's punch countdown and restores it to 3.3 seconds.
                        player.GetComponent<playercontrol>().botsnopunch();

                    }

                    run = true;
                }
                else
                {

                    if (punchcalled)
                    {
                        punchcalled = false;
                        runcalled = true;
                        botanimation.SetTrigger("kick");// punchin
                        // Starts the player's punch countdown, which kills them after 3.3 seconds
                        // unless it is cancelled first.
                        player.GetComponent<playercontrol>().botspunch();

                    }

                    run = false;
                }
            }
            if (onrun)
            {
                transform.LookAt(player.transform);
            }
            if (run)
            {
                navAgent.SetDestination(player.transform.position); // go to player
            }




        }
        else
        {

            // Over the first 0.5 seconds the bot moves backward at 25 units per second, about 12.5
            // units in total.
            time -= Time.deltaTime;
            if (time >= 0)
            {
                transform.Translate(Vector3.back * 25.0f * Time.deltaTime);
            }
            else
            {
                StartCoroutine(des());
            }

        }


    }

    /// <summary>
    /// Removing the collider stops further trigger hits. Removing the agent is harmless because
    /// Update no longer uses it once alive is false.
    /// </summary>
    public void falldown()
    {
        alive = false;
        botCounter.diedbotcount();
        Destroy(this.gameObject.GetComponent<CapsuleCollider>());
        Destroy(this.gameObject.GetComponent<NavMeshAgent>());
        botanimation.SetTrigger("falling");
    }
    IEnumerator des()
    {
        yield return new WaitForSeconds(4);
        Destroy(this.gameObject);
    }
}
