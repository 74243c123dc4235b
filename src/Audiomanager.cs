using UnityEngine;
/// <summary>
/// Plays the two attack sounds through the object's AudioSource; playercontrol calls it through
/// Instance.
/// </summary>
public class Audiomanager : MonoBehaviour
{
    public static Audiomanager Instance;
    public AudioClip attacka;
    public AudioClip attackb;

    void Awake()
    {
        Instance = this;
    }

    public void a()
    {
        GetComponent<AudioSource>().PlayOneShot(attacka);
    }

    public void b()
    {
        GetComponent<AudioSource>().PlayOneShot(attackb);
    }
}
