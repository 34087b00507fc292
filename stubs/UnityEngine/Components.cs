// Stand-in for Unity's built-in components: physics colliders and a ray test on positions,
// renderers, lights, cameras, navigation agents, audio (state only, no sound) and the animator
// (parameters and named states, no clips).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

    public class Rigidbody : Component
    {
        public RigidbodyInterpolation interpolation { get; set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest enabled collider on an active object whose position lies within half a unit
        /// of the ray; colliders have no shape here. One at or behind the origin is not hit, as a
        /// ray does not hit the collider it starts in.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            Vector3 dir = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Host.components.OfType<Collider>())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy) continue;
                Vector3 offset = c.transform.position - origin;
                float along = Vector3.Dot(offset, dir);
                if (along <= 0 || (offset - dir * along).magnitude > 0.5f || along >= best) continue;
                best = along;
                hitInfo = new RaycastHit { collider = c, distance = along };
            }
            return hitInfo.collider != null;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
        public Material(Shader shader) { name = shader.name; }
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled { get; set; } = true;
        public Material material { get { return mat ?? (mat = new Material(Shader.Find("Standard"))); } set { mat = value; } }
    }

    public class Light : Behaviour { }
    public class Camera : Behaviour { }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class ParticleSystem : Component { }

    public class NavMeshAgent : Behaviour
    {
        public float speed { get; set; } = 3.5f;
        public Vector3 destination { get; set; }
        public bool SetDestination(Vector3 target) { destination = target; return true; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>The clips that PlayOneShot was given, in order: the stand-in's record of what was heard.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }

        /// <summary>Plays the clip on a temporary object at the point, destroyed after the clip's length.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.spatialBlend = 1;
            source.Play();
            Object.Destroy(go, clip.length);
        }
    }

    public struct AnimatorStateInfo
    {
        internal string fullName;
        public float length { get; internal set; }
        public int fullPathNameHash { get { return fullName == null ? 0 : fullName.GetHashCode(); } }

        public bool IsName(string name)
        {
            return fullName != null && (fullName == name || fullName.EndsWith("." + name) || "Base Layer." + fullName == name);
        }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>
    /// The animator controller asset: its name, the clip lengths of its states, and the state
    /// machine behaviours attached to it.
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        AnimatorStateInfo current, next;
        float transitionLeft;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();
        public bool applyRootMotion { get; set; }
        public Vector3 velocity { get { return Vector3.zero; } }

        T Get<T>(string name) { return parameters.TryGetValue(name, out object v) && v is T t ? t : default(T); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetTrigger(string name) { parameters[name] = true; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return current; }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return next; }

        /// <summary>Switches to the state at once: the old state exits and the new one enters.</summary>
        public void Play(string stateName)
        {
            next = default(AnimatorStateInfo);
            Exit(current);
            current = State(stateName);
            Enter(current);
        }

        /// <summary>Starts a transition: the new state enters now and the old one exits when it ends.</summary>
        public void CrossFade(string stateName, float transitionDuration)
        {
            next = State(stateName);
            transitionLeft = transitionDuration;
            Enter(next);
        }

        internal void Tick(float dt)
        {
            if (next.fullName == null || (transitionLeft -= dt) > 0) return;
            AnimatorStateInfo old = current;
            current = next;
            next = default(AnimatorStateInfo);
            Exit(old);
        }

        AnimatorStateInfo State(string name)
        {
            AnimationClip clip = runtimeAnimatorController.animationClips.FirstOrDefault(c => name == c.name || name.EndsWith("." + c.name));
            return new AnimatorStateInfo { fullName = name, length = clip != null ? clip.length : 1 };
        }

        void Enter(AnimatorStateInfo state)
        {
            foreach (StateMachineBehaviour b in runtimeAnimatorController.behaviours.ToList()) b.OnStateEnter(this, state, 0);
        }

        void Exit(AnimatorStateInfo state)
        {
            if (state.fullName == null) return;
            foreach (StateMachineBehaviour b in runtimeAnimatorController.behaviours.ToList()) b.OnStateExit(this, state, 0);
        }
    }

    /// <summary>The legacy animation component: playing state only.</summary>
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }
}
