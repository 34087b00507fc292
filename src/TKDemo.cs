/*
 * Puts a copy of an attack-points object under the target. After one second it moves the player
 * onto the child at index AT_POS. The player takes that child's x, z and rotation but keeps its
 * own height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TKDemo : MonoBehaviour
{
    public Transform player;
    public Transform target;
    public Transform playerAttackPointsObject;
    private Transform newPlayerAttackPointsObject;

    /// <summary>
    /// A child index into the copy; GetChild throws if it is out of range.
    /// </summary>
    public int AT_POS;

    void Start ()
    {
        newPlayerAttackPointsObject = Instantiate(playerAttackPointsObject.gameObject).transform;
        
        // After parenting, zeroing the local position and rotation puts the copy at the target's
        // origin and makes it follow the target.
        newPlayerAttackPointsObject.parent = target.transform;
        newPlayerAttackPointsObject.localPosition = new Vector3(0, 0, 0);
        newPlayerAttackPointsObject.localRotation = Quaternion.identity;
        StartCoroutine(startDelayed(1f));
    }

    IEnumerator startDelayed (float delay) {
        yield return new WaitForSeconds(delay);

            Debug.Log("Point = " + newPlayerAttackPointsObject.GetChild(AT_POS).name);
        Debug.Log(newPlayerAttackPointsObject.GetChild(AT_POS).eulerAngles);
            // y comes from the player, so only the horizontal position snaps to the point.
            player.position = new Vector3(
            newPlayerAttackPointsObject.GetChild(AT_POS).position.x
            , player.position.y,
            newPlayerAttackPointsObject.GetChild(AT_POS).position.z);
            player.rotation = newPlayerAttackPointsObject.GetChild(AT_POS).rotation;
    }

    private void Update()
    {
    }
}
