/*
 * Watches for a collider whose parent object is named detectName staying in or leaving this
 * trigger, and sends BoxIn or BoxOut up the hierarchy each time that state changes. The private
 * trigger flag keeps a single entry or exit from sending its message twice. SetString changes
 * which parent name counts, and Complete sets done, after which both handlers ignore every
 * contact.
 */
using UnityEngine;

public class CheckTrigger : MonoBehaviour 
{
	private bool trigger;
	public string detectName;
	private bool done;

    void OnTriggerStay(Collider other)
    {
        if (other.transform.parent && !done)
        {
            print(other.transform.parent.name + " Enter " + detectName + " " + (other.transform.parent.name == detectName) + " " + other.transform.parent.name.Equals(detectName));
            // OnTriggerStay runs on every physics step while the collider overlaps, so the
            // !trigger test is what keeps BoxIn from repeating while the same object stays inside.
            if (other.transform.parent.name == detectName && !trigger)
            {
                print("Check Trigger " + detectName);
                trigger = true;

                // SendMessageUpwards calls BoxIn on this object and on each of its ancestors that
                // has such a method.
                gameObject.SendMessageUpwards("BoxIn");
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.transform.parent && !done)
        {
            print(other.transform.parent.name + " Exit " + (other.transform.parent.name == detectName));
            // Requiring trigger to be true pairs each BoxOut with an earlier BoxIn, so a named
            // object that leaves without having been seen inside sends nothing.
            if (other.transform.parent.name == detectName && trigger)
            {
                print("Check Trigger " + detectName);
                trigger = false;

                gameObject.SendMessageUpwards("BoxOut");
            }
        }
    }

    //-----------------------------------------------------------------------------------//

    public void SetString(string name)
    {
        detectName = name;
    }

    //-----------------------------------------------------------------------------------//

    public void Complete()
    {
        // Once done is set, neither trigger handler reacts again, so no further BoxIn or BoxOut is
        // sent.
        done = true;
    }
}
