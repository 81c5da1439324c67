using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Keeps a fixed pool of audio sources and plays a random clip from the requested category on the
/// first idle source.
/// </summary>
public class AudioController : MonoBehaviour {

    // --- Types --- //
    [System.Serializable]
    public struct Sound {
        public SoundCategory Category;
        public AudioClip Clip;
    }

    // --- Static variables --- //
    public static AudioController obj;                                                              // Static reference

    // --- Variables --- //
    [Header("Available sounds")]
    public Sound[] AvailableSounds;                                                                 // Sounds accessible through code

    public Transform AudioSourceContainer;                                                          // Container holding audio sources
    public AudioSource[] AudioSources;                                                              // Audio sources

    public Dictionary<SoundCategory, List<AudioClip>> Sounds;                                       // Contain any category of sounds and list of them

    [Header("Settings")]
    public int AudioSourcesNumber = 16;                                                             // Number of audio sources

    // --- Core methods --- //

    void Awake() {
        // Assigned in Awake so the reference exists before any Start method in the scene runs.
        obj = this;
    }

    void Start() {
        Sounds = new Dictionary<SoundCategory, List<AudioClip>>();

        // Create dictionary
        foreach(var sound in AvailableSounds) {
            // Several entries may share a category. Their clips are merged into one list, and
            // PlaySound picks among them at random.
            if(Sounds.ContainsKey(sound.Category)) {
                Sounds[sound.Category].Add(sound.Clip);
            } else {
                Sounds[sound.Category] = new List<AudioClip>();
                Sounds[sound.Category].Add(sound.Clip);
            }
        }

        // Create audio sources
        AudioSources = new AudioSource[AudioSourcesNumber];
        // PlaySound loops up to AudioSourcesNumber over this array, so the count and the array
        // length must stay equal after Start.
        for(int i = 0; i < AudioSourcesNumber; i++) {
            var audioSource = this.AudioSourceContainer.gameObject.AddComponent<AudioSource>();

            AudioSources[i] = audioSource;
        }
    }

    void Update() {
        
    }

    // Play sound
    public void PlaySound(SoundCategory soundCategory) {
        // Do nothing if there are no sounds in the category
        if(!Sounds.ContainsKey(soundCategory) || Sounds[soundCategory].Count <= 0) {
            return;
        }

        // Find available audio source
        AudioSource source = null;
        // The first idle source is used. When all of them are playing, the new sound is dropped
        // rather than cutting one off.
        for(int i = 0; i < AudioSourcesNumber; i++) {
            if(!AudioSources[i].isPlaying) {
                source = AudioSources[i];
                break;
            }
        }

        // Do nothing if no sources are avaialble
        if(source == null) {
            return;
        }

        // Set clip and volume
        source.clip = Sounds[soundCategory][Random.Range(0, Sounds[soundCategory].Count)];
        // The current global volume is copied onto the source at each play.
        source.volume = GameController.obj.Volume;

        // Play sound
        source.Play();
    }

}
