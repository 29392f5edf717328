/*
 * Builds a static name-to-clip table from the inspector list in Awake, so any script can fetch a
 * clip by name through GetClip. Each later Awake replaces the whole table.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSoundManager : MonoBehaviour {

    private static Dictionary<string, AudioClip> _clips;
    public AudioClip[] clips;

	private void Awake () {
        _clips = new Dictionary<string, AudioClip>();
        for (int i = 0; i < this.clips.Length; i++)
        {
            // When names repeat, the first clip keeps the name.
            if (!_clips.ContainsKey(this.clips[i].name))
            {
                _clips.Add(this.clips[i].name, this.clips[i]);
            }
        }
	}

    public static AudioClip GetClip(string name)
    {
        if (_clips == null)
        {
            return null;
        }
        if (!_clips.ContainsKey(name))
        {
            return null;
        }
        return _clips[name];
    }
}
