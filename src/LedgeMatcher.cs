/*
 * Moves the player across a ledge when it enters one of two point triggers. The component checks
 * its own object's name to know which point it is. From point1 the player is sent to proxy2, and
 * from point2 to proxy1. Each move tweens over one second and disables the destination point's
 * BoxCollider so arriving there starts no move back. It also forces the joystick one way. Timed
 * Invoke calls later clear the forced input, re-enable both colliders and reset the joystick.
 */
using UnityEngine;

public class LedgeMatcher : MonoBehaviour
{

    public GameObject Player;

    public Transform point1;
    public Transform point2;

    public Transform proxy1;
    public Transform proxy2;

    public float offsetY;

    public InvectorJoystick joystick;

    private bool move1;
    private bool move2;

    private Vector3 pos1;
    private Vector3 pos2;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name.Equals(Player.name) && name.Equals(point1.name))
        {
            Player.transform.rotation = point2.transform.rotation;
            var pos = proxy2.transform.position;
            // offsetY raises the target: a proxy at y=2 with offsetY 0.5 gives y=2.5.
            pos.y += offsetY;
            iTween.MoveTo(Player, pos, 1f);
            point2.GetComponent<BoxCollider>().enabled = false;
            joystick.forceInputPositive = true;
             // The 1.25 s wait outlasts the 1 s tween, so the forced input is cleared only after
             // the move ends.
             Invoke("ResetTraverseRight", 1.25f);
            
            
        }
        if (other.name.Equals(Player.name) && name.Equals(point2.name))
        {

            Player.transform.rotation = point1.transform.rotation;
            var pos = proxy1.transform.position;
            pos.y += offsetY;
            iTween.MoveTo(Player, pos, 1f);
            point1.GetComponent<BoxCollider>().enabled = false;
            joystick.forceInputNegative = true;
            Invoke("ResetTraverseLeft", 1.25f);
            
        }
    }

    /// <summary>
    /// Each call moves the player 2.5 × deltaTime of the remaining gap toward pos1, shifted 0.5 on
    /// x and z.
    /// </summary>
    public void LerperPoint1()
    {
        var newPos = pos1;
        newPos.x += 0.5f;
        newPos.z += 0.5f;
        Player.transform.position = Vector3.Lerp(Player.transform.position, newPos, Time.deltaTime * 2.5f);
    }

    public void LerperPoint2()
    {
        var newPos = pos2;
        newPos.x += 0.5f;
        newPos.z += 0.5f;
        Player.transform.position = Vector3.Lerp(Player.transform.position, newPos, Time.deltaTime * 2.5f);
    }

    void ResetTraverseRight()
    {
        move2 = false;
        joystick.forceInputPositive = false;
        joystick.resetForceInput = true;
        Invoke("ResetJoystickForceInputs", 0.01f);
    }

    void ResetTraverseLeft()
    {
        move1 = false;
        joystick.forceInputNegative = false;
        joystick.resetForceInput = true;

        // Left moves wait 0.25 s before the final reset, while right moves wait 0.01 s.
        Invoke("ResetJoystickForceInputs", 0.25f);
    }

    void ResetJoystickForceInputs()
    {
        point1.GetComponent<BoxCollider>().enabled = true;
        point2.GetComponent<BoxCollider>().enabled = true;
        Debug.Log("RESETCALLED");
        joystick.forceInputPositive = false;
        joystick.forceInputNegative = false;
        joystick.resetForceInput = false;
        joystick.ResetJoystickY();
    }
}
