/*
 * Keeps named audio clips together with the AudioSource that plays them, so other components can
 * look up a clip by name and play it through aud.
 */
using UnityEngine;
using ZALNEBEX;

namespace ZALNEBEX
{
    [RequireComponent(typeof(AudioSource))]
    public class MeeleeSounds : MonoBehaviour
    {
        [HideInInspector]
        public AudioSource aud;
        public SoundType[] audioClips;
        private void Start()
        {
            // RequireComponent ensures this lookup finds an AudioSource.
            aud = GetComponent<AudioSource>();
        }
        private void Update()
        {

        }
    }
}

[System.Serializable]
public class SoundType
{
    [SerializeField]
    public AudioClip clip;
    [SerializeField]
    public string name;
}
