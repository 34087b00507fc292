/*
 * Hides its own GameObject 3 s after each enable. WaitForSeconds uses scaled time, so while
 * timeScale is 0 the banner stays up.
 */
using UnityEngine;
using System.Collections;

public class ObjectiveBanner : MonoBehaviour
{
    public GameObject mask;

    [Header("Audio Manager Script Ref")]
    public AudioManager audio;

    private void OnEnable()
    {
        Debug.Log("Enable");
        StartCoroutine(Wait(3));
    }
    IEnumerator Wait(float time)
    {
        yield return new WaitForSeconds(time);
        Debug.Log("In Wait");
        this.gameObject.SetActive(false);
    }
}
