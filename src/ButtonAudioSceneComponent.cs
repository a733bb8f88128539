/*
 * Plays one of two clips through the AudioSource on the same object; views reach it through
 * ListenerFrameComponent.Instance and call the press method on press and the release method on
 * release.
 */
using UnityEngine;
using VallezaFramework;

/// <summary>
/// Plays the button press and release sounds.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class ButtonAudioSceneComponent : SceneComponent
{
    public AudioClip buttonPressAudio;
    public AudioClip buttonUnpressAudio;

    public override void StartComponent()
    {
    }

    public override void EndComponent()
    {
    }

    public void PlayButtonPressAudio()
    {
        PlayAudio(buttonPressAudio);
    }

    public void PlayButtonUnpressAudio()
    {
        PlayAudio(buttonUnpressAudio);
    }

    private void PlayAudio(AudioClip clip)
    {
        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.Play();
    }
}
