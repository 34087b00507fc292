using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays looping background music and named effects. PlaySound and PlaySoundAtLocation use the
/// AudioSource on this same object.
/// </summary>
public class AudioManager : MonoBehaviour
{
    [Header("Background Music")]
    public AudioClip backgroundMusic;
    public AudioClip LCMusic;
    public AudioClip LFMusic;
    public GameObject BGMusic;
    bool flag = true;


    [System.Serializable]
    public class GameSounds
    {
        public string soundName;
        public AudioClip sound;
    }

    public List<GameSounds> gameSounds = new List<GameSounds>();

    [Range(0f, 1f)]
    public float musicVolume = 0.5f;

    /// <summary>
    /// The saved "Sound" level is applied to the global listener in Awake, before any Start runs.
    /// </summary>
    void Awake()
    {
        SetVolume();
    }

    void Start()
    {
        //Create new game object for background music if a clip is assigned
        if (backgroundMusic)
        {
            // Update searches for this exact name, so renaming it here stops the volume sync.
            GameObject music = new GameObject("Background Music");
            music.AddComponent<AudioSource>();
            music.GetComponent<AudioSource>().priority = 150;

            //Assign reference to background music audiosource
            AudioSource backgroundAudioSource = music.GetComponent<AudioSource>();
            backgroundAudioSource.clip = backgroundMusic;
            backgroundAudioSource.loop = true;
            backgroundAudioSource.volume = musicVolume;

            // spatialBlend 0 keeps the music 2D, so it sounds the same wherever the listener is.
            backgroundAudioSource.spatialBlend = 0;

            backgroundAudioSource.Play();
        }
    }

    // To play specific sound
    public void PlaySound(string name, bool sound2D)
    {
        //Set sound 2D or 3D
        if (sound2D)
        {
            GetComponent<AudioSource>().spatialBlend = 0;
        }
        else
        {
            GetComponent<AudioSource>().spatialBlend = 1f;
        }

        //Search all sounds and if the name matches play it
        for (int i = 0; i < gameSounds.Count; i++)
        {
            // Every entry with a matching name plays. An unknown name plays nothing.
            if (name == gameSounds[i].soundName)
            {
                GetComponent<AudioSource>().PlayOneShot(gameSounds[i].sound);
            }
        }
    }

    //To play sound at specific location
    public void PlaySoundAtLocation(string name, Vector3 location)
    {
        GetComponent<AudioSource>().spatialBlend = 1f;

        //Search all sounds and if the name matches play it
        for (int i = 0; i < gameSounds.Count; i++)
        {
            if (name == gameSounds[i].soundName)
            {
                // PlayClipAtPoint makes its own temporary source at the location.
                AudioSource.PlayClipAtPoint(gameSounds[i].sound, location);
            }
        }
    }

    //To play general sound at a position not a reference, bcause we need it at times when the calling object no more present.
    public void PlayClip(AudioClip clip, Vector3 position, float volume)
    {
        // The clip lives on its own object so it keeps playing after the caller is gone. The
        // object is destroyed after clip.length seconds, e.g. 1.5 s for a 1.5 s clip.
        GameObject audioGameObject = new GameObject("One shot audio");
        audioGameObject.transform.position = position;
        AudioSource audioSource = audioGameObject.AddComponent<AudioSource>();
        audioSource.spatialBlend = 1.0f;
        audioSource.clip = clip;
        audioSource.volume = volume;
        audioSource.Play();

        Destroy(audioGameObject, clip.length);
    }

    void Update()
    {
        // musicVolume is copied to the music every frame, so runtime changes take effect on the
        // next frame.
        if (GameObject.Find("Background Music"))
        {
            if (BGMusic == null)
            {
                BGMusic = GameObject.Find("Background Music");
            }
            GameObject.Find("Background Music").GetComponent<AudioSource>().volume = musicVolume;
        }
    }

    public void PlayButtonSound()
    {
        PlaySound("Button", true);
    }

    public void SetVolume()
    {
        // "Sound" holds a float. With no saved value the volume is 1.
        if (PlayerPrefs.HasKey("Sound"))
        {
            AudioListener.volume = PlayerPrefs.GetFloat("Sound");
        }
        else
        {
            AudioListener.volume = 1;
        }
    }
}
