/*
 * Gives each Sound its own AudioSource on this object in Awake. PlaySound and Pause act on the
 * first entry with the given name and log an error when none matches.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    [SerializeField] Sound[] Sounds;

    void Awake()
    {
        foreach(Sound s in Sounds)
        {
            // Separate sources let different entries play at the same time, and pausing one leaves
            // the others playing.
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.pitch = s.pitch;
            s.source.volume = s.volume;
            s.source.loop = s.loop;
        }
    }

    public void PlaySound(string _soundName)
    {
        Sound s = System.Array.Find(Sounds, sound=> sound.name == _soundName);
        if(s == null)
        {
            Debug.LogError("sound with name " + _soundName + " not found");
            return;
        }
        s.source.Play();
    }

    public void Pause(string _soundName)
    {
        Sound s = System.Array.Find(Sounds, sound =>sound.name == _soundName);
        if(s == null)
        {
            Debug.LogError("sound with name " + _soundName + " not found");
            return;
        }
        s.source.Pause();
    }
}
