using System.Collections;
using UnityEngine;
/// <summary>
/// Enemy that stands and throws a blade every second until knocked down.
/// </summary>
public class bladesender : MonoBehaviour
{
    bool alive;
    Animator senderanimation;
    public sliderbar botCounter;
    public GameObject bladeprefab;

    void Start()
    {
        botCounter = GameObject.Find("Slider").GetComponent<sliderbar>();
        alive = true;
        senderanimation = this.GetComponent<Animator>();
        // Registers 0.15 s late, as BotController does, so that sliderbar.Start resets first.
        StartCoroutine(add());
        StartCoroutine(send());
    }
    IEnumerator add()
    {
        yield return new WaitForSeconds(0.15f);
        botCounter.addmaxbotcount();
    }
    IEnumerator send()
    {
        while (alive)
        {
            yield return new WaitForSeconds(1);
            if (alive)
            {
                Instantiate(bladeprefab, transform.position, transform.rotation);
            }
        }
    }

    public void falldown()
    {
        alive = false;
        botCounter.diedbotcount();
        // Without the collider it can't be knocked down and counted again.
        Destroy(this.gameObject.GetComponent<CapsuleCollider>());
        senderanimation.SetTrigger("falling");
    }
}
