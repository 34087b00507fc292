/*
 * Records where the player was last seen by a camera. While the player stays inside this object's
 * trigger, a raycast checks line of sight, and only a clear hit copies the player's position into
 * the shared LastPlayerSighting.
 */
using UnityEngine;

public class CCTVPlayerDetection : MonoBehaviour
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

        if (other.gameObject == player)
        {
            Vector3 direction = player.transform.position - transform.position;

            RaycastHit hit;
            // The ray starts at this object's origin and points at the player, so any collider in
            // between is hit first and no sighting is stored.
            if (Physics.Raycast(transform.position, direction, out hit))
            {

                if (hit.collider.gameObject == player)
                {

                    lastPlayerSighting.position = player.transform.position;

                }
            }
        }
    }
}
