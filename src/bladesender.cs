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
        yield return new WaitForSeconds(1);
        while (alive)
        {
            Instantiate(bladeprefab, transform.position, transform.rotation);
            yield return new WaitForSeconds(1);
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
