/*
 * StartDiminishing sets start and runs a coroutine that yields one frame and ends.
 */
using UnityEngine;
using System.Collections;

public class ParticleEmmision : MonoBehaviour
{
    private ParticleSystem particle;
    public bool start;

    public void StartDiminishing()
    {
        start = true;
        StartCoroutine(Diminish());
    }

    IEnumerator Diminish()
    {
        yield return null;
    }
}
