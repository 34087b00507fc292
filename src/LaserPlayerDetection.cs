/*
 * Reports the player's position to the shared LastPlayerSighting while the player stays in this
 * laser's trigger, but only while the laser's renderer is enabled.
 */
using UnityEngine;

public class LaserPlayerDetection : MonoBehaviour
{
    private GameObject player;
    private LastPlayerSighting lastPlayerSighting;
    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        lastPlayerSighting = GameObject.FindGameObjectWithTag("GameController").GetComponent<LastPlayerSighting>();

    }
    void OnTriggerStay(Collider other)
    {
        if (GetComponent<Renderer>().enabled == true)
            if (other.gameObject == player)
                lastPlayerSighting.position = other.transform.position;
    }
}
