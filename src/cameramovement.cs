/*
 * Keeps the camera at the offset from the player that it had at startup, updating its position
 * every physics step.
 */
using UnityEngine;
public class cameramovement : MonoBehaviour
{
    public GameObject player;         
    private Vector3 offset; 

    void Start()
    {
        offset = transform.position - player.transform.position;
    }

    void FixedUpdate()
    {
        transform.position = player.transform.position + offset;
    }
}
