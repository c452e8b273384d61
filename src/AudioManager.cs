/*
 * Plays one sound at a time through the AudioSource on this object, fetching clips by name from
 * AssetBundleManager's system, teach and challenge groups. The static instance is set in Awake, so
 * callers must not use it before this component has woken.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
    public static AudioManager instance;
	private AudioSource playAudio;
    void Awake()
    {
        instance = this;
        playAudio = transform.GetComponent<AudioSource>();
    }

    public void PlayAudio(string name)
    {
        AudioClip clip = GetAudioSystem(name);
        // A missing clip is ignored, and whatever was playing carries on.
        if (clip != null)
        {
            playAudio.clip = clip;
            playAudio.Play();
        }
    }

    public void PlayTeach(string name)
    {
        AudioClip clip = GetAudioTeach(name);
        if (clip != null)
        {
            playAudio.clip = clip;
            playAudio.Play();
        }
    }

    public void PlayUnLess(string name)
    {
        AudioClip clip = GetAudioUnLess(name);
        if (clip != null)
        {
            playAudio.clip = clip;
            playAudio.Play();
        }
    }

    AudioClip GetAudioUnLess(string audionName)
    {
        return AssetBundleManager.GetAudioUnLess(audionName);
    }

    AudioClip GetAudioSystem(string audionName)
    {
        return AssetBundleManager.GetAudioSystem(audionName);
    }

    AudioClip GetAudioTeach(string audionName)
    {
        return AssetBundleManager.GetAudioTeach(audionName);
    }

    /// <summary>
    /// Gives the length of the clip last assigned, not the time remaining; BalanceView waits this
    /// long before its second sound.
    /// </summary>
    public float GetClipLengh()
    {
        return playAudio.clip.length;
    }
}
