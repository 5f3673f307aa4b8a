/*
 * Asset holding audio clips. PlayRandom plays one clip chosen uniformly, since the integer
 * Random.Range excludes its upper bound.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "AudioCollection", fileName = "AudioCollection")]
public class AudioCollection : ScriptableObject
{
    public AudioClip[] Clips;

    public void PlayRandom(AudioSource source)
    {
        var index = Random.Range(0, Clips.Length);
        source.PlayOneShot(Clips[index]);
    }
}
