using UnityEngine;

/// <summary>
/// Holds the in-game control and mask objects.
/// </summary>
public class UI_MainControlls : MonoBehaviour
{

    public GameObject UI_controls;
    public GameObject UI_mask;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Onclick_pause()
    {

    }
}
