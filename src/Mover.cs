/*
 * Empty component whose Start and Update do nothing.
 */
using UnityEngine;
using DG.Tweening;

public class Mover : MonoBehaviour
{
    #region UnityLifeCycleFunctions
    void Start()
    {

    }
    void Update()
    {

    }

    #endregion
}
