/*
 * Blinks a laser on and off. timer adds up frame time, and once it reaches onTime while the beam
 * is visible, or offTime while it is hidden, SwitchBeam flips the beam.
 */
using UnityEngine;

public class LaserBlinking : MonoBehaviour {
   public float onTime;
    public float offTime;
    private float timer;
  
    void Update()
    {
        timer += Time.deltaTime;
        if (GetComponent<Renderer>().enabled && timer >= onTime)
        {
            SwitchBeam();
        }
        if (!GetComponent<Renderer>().enabled && timer >= offTime)
        {
            SwitchBeam();
        }

    }
    void SwitchBeam()
    {
        timer = 0;
        // Update reads the renderer's state to know the current phase, so the light and the box
        // collider are flipped with it to stay in step.
        GetComponent<Renderer>().enabled = !GetComponent<Renderer>().enabled;
        GetComponent<Light>().enabled = !GetComponent<Light>().enabled;
        GetComponent<BoxCollider>().enabled = !GetComponent<BoxCollider>().enabled;
    }
}
