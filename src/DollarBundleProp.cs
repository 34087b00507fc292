using UnityEngine;

/// <summary>
/// Plain data holder for a pickup's location string and value.
/// </summary>
public class DollarBundleProp : MonoBehaviour
{
    public string Location;
    public int value;



    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
