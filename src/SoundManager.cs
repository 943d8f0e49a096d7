/*
 * Each Sound describes one named clip with loop, volume and pitch. SoundManager gives every entry
 * its own AudioSource in Awake and copies those settings, then Play and Pause find the entry by
 * name. Calls must come after Awake, since that is where source gets assigned.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    public string name;

    public AudioClip clip;

    public bool loop;

    [Range(0f, 1f)]
    public float volume;

    [Range(.1f, 3f)]
    public float pitch;

    [HideInInspector]
    public AudioSource source;
}

public class SoundManager : MonoBehaviour
{
    [SerializeField] Sound[] Sounds;

    void Awake()
    {
        foreach (Sound s in Sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.pitch = s.pitch;
            s.source.volume = s.volume;
            s.source.loop = s.loop;
        }
    }

    public void Play(string _soundName)
    {
        // Array.Find returns the first match, so with duplicate names only the first entry plays;
        // an unknown name logs an error and does nothing.
        Sound s = System.Array.Find(Sounds, sound => sound.name == _soundName);
        if (s == null)
        {
            Debug.LogError("sound with name " + _soundName + " not found");
            return;
        }
        s.source.Play();
    }

    public void Pause(string _soundName)
    {
        Sound s = System.Array.Find(Sounds, sound => sound.name == _soundName);
        if (s == null)
        {
            Debug.LogError("sound with name " + _soundName + " not found");
            return;
        }
        s.source.Pause();
    }
}
