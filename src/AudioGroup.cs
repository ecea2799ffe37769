/*
 * Asset of audio clips; GetRandom picks one uniformly and needs at least one clip.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewAudioGroup", menuName = "Selvera/AudioGroup")]
public class AudioGroup : ScriptableObject
{
    public AudioClip[] clips;

    public AudioClip GetRandom()
    {
        return clips[Random.Range(0, clips.Length)];
    }
}
