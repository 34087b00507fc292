// Stand-ins for the outside asset packages the scripts call: DOTween (imported only), Invector's
// third-person controller, joystick and camera, Simple Waypoint System (SWS), iTween and the
// camera path animator. Each keeps the state its callers read; iTween and the camera path run
// over time as the real ones do.
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween { }
}

namespace Invector.CharacterController
{
    public class ThirdPersonController : MonoBehaviour
    {
        public static ThirdPersonController instance;
        public float currentHealth = 100;

        void Awake() { instance = this; }
        public void Change_Mining_Tool() { Debug.Log("[Invector] mining tool in hand"); }
        public void Disable_Mining_Tool() { Debug.Log("[Invector] mining tool put away"); }
    }
}

public class InvectorJoystick : MonoBehaviour
{
    public bool forceInputPositive, forceInputNegative, resetForceInput;
    public void ResetJoystickY() { Debug.Log("[Invector] joystick Y reset"); }
}

public class TPCamera : MonoBehaviour
{
    public static TPCamera instance;

    void Awake() { instance = this; }
    public void LockCamera() { Debug.Log("[Invector] camera locked"); }
}

namespace SWS
{
    public class PathManager : MonoBehaviour { }

    public class navMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public bool moveToPath;
        public bool moving;

        public void SetPath(PathManager path) { pathContainer = path; moving = true; }
        public void Stop() { moving = false; }
        public void Resume() { moving = true; }
    }

    public class splineMove : MonoBehaviour
    {
        public bool onStart;
        public float speed;
        public bool moving;

        public void StartMove() { moving = true; }
        public void ChangeSpeed(float value) { speed = value; }
    }
}

/// <summary>iTween.MoveTo: moves the object to the position over the given seconds.</summary>
public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float duration, elapsed;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = position;
        tween.duration = time;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        transform.position = Vector3.Lerp(from, to, duration > 0 ? elapsed / duration : 1);
        if (elapsed >= duration) Destroy(this);
    }
}

/// <summary>The camera path animator: percentage runs from 0 to 1 over animationTime while active.</summary>
public class CameraPathAnimator : MonoBehaviour
{
    public float animationTime = 10;
    public float percentage;

    void Update() { percentage = Mathf.Min(1, percentage + Time.deltaTime / animationTime); }
}
