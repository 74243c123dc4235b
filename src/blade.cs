/*
 * Spawns facing the player's x and z at a height of -2.5, flies forward at 25 units per second and
 * destroys itself after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class blade : MonoBehaviour
{
    public GameObject player;
    void Start()
    {
        StartCoroutine(del());
        player = GameObject.Find("player");
        Vector3 pos = new Vector3(player.transform.position.x, -2.5f, player.transform.position.z);
        transform.LookAt(pos);
    }

    void Update()
    {


        transform.Translate(Vector3.forward * 25.0f * Time.deltaTime);


    }
    IEnumerator del()
    {
        yield return new WaitForSeconds(3);
        Destroy(this.gameObject);
    }
}
