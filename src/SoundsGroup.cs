/*
 * Plays a clip picked at random from the group on whichever audio sources are not already playing.
 * The overloads also set the pitch of those sources or move them.
 */
using System;
using UnityEngine;

public class SoundsGroup : MonoBehaviour
{
    [SerializeField] private AudioClip[] _soundClips;
    [SerializeField] private AudioSource[] _audioSource;

	public void PlayRandomSound()
    {
        // One clip is drawn per call, so every idle source starts that same clip, and sources that
        // are already playing are left untouched.
        int r = UnityEngine.Random.Range(0, _soundClips.Length);
        for (int i = 0; i < _audioSource.Length; i++)
        {
            if (!_audioSource[i].isPlaying)
            {
                _audioSource[i].clip = _soundClips[r];
                _audioSource[i].Play();
            }
        }
    }

    public void PlayRandomSound(float pitch)
    {
        int r = UnityEngine.Random.Range(0, _soundClips.Length);
        for (int i = 0; i < _audioSource.Length; i++)
        {
            if (!_audioSource[i].isPlaying)
            {
                _audioSource[i].clip = _soundClips[r];
                _audioSource[i].Play();
                // Pitch is applied to each source started in this call and stays on it for later
                // calls that do not set it.
                _audioSource[i].pitch = pitch;
            }
        }
    }

    public void PlayRandomSound(Vector3 soundPosition)
    {
        int r = UnityEngine.Random.Range(0, _soundClips.Length);
        for (int i = 0; i < _audioSource.Length; i++)
        {
            if (!_audioSource[i].isPlaying)
            {
                _audioSource[i].clip = _soundClips[r];
                _audioSource[i].Play();
                _audioSource[i].transform.position = soundPosition;
            }
        }
    }
}
