using UnityEngine;

/// <summary>
/// Plays the game's sounds and the scene's music.
/// </summary>
public class AudioManager : MonoBehaviour {
    public static AudioManager Instance { get; private set; }

    public AudioClip levelUp;
    public AudioClip coin;
    public AudioClip music;

    private AudioSource source;

    void Awake() {
        Instance = this;
        source = GetComponent<AudioSource>();
    }

    public void PlayLevelUp(float volume) {
        source.PlayOneShot(levelUp, volume);
    }

    public void GetCoin() {
        source.PlayOneShot(coin, 1f);
    }

    /// <summary>
    /// Starts the scene's music once the scene has loaded.
    /// </summary>
    public void LevelLoaded() {
        source.clip = music;
        source.Play();
    }
}
