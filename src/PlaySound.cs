using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Play sound.
/// Sets up the sound to be played including repeating.
/// </summary>
[AddComponentMenu("Ixrebex/Utils/Sound/PlaySound")]
public class PlaySound : MonoBehaviour {
    public bool loop;
    public string clip = string.Empty;
    public float volume = 1.0f;

    /// <summary>
    /// Runs in Awake, so the sound starts as soon as the object is created or loaded, with the
    /// inspector values.
    /// </summary>
    private void Awake() {
        SoundManager.Instance.PlayFX(clip, volume, loop);
    }

    public static void Play(string clip, float volume, bool loop) {
        SoundManager.Instance.PlayFX(clip, volume, loop);
    }
}
