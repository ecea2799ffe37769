/*
 * Holds the sound switch, loads it from preferences at Start, and on each change saves it and sets
 * the AudioListener volume.
 */
using UnityEngine;

public class SoundController : SingletonBehaviour<SoundController>
{
	public bool soundEnabled = false;
    /// <summary>
    /// Starts true, so a stored true needs no write, while a stored false is applied in the first
    /// Update.
    /// </summary>
    private bool cached = true;

	public bool SoundEnabled {
        get { return soundEnabled; }
        set { soundEnabled = value; }
    }

    private void Start()
    {
        SoundEnabled = PlayerPrefsService.Instance.soundEnabled;
    }

	private void Update()
	{
        if (cached != soundEnabled)
        {
            PlayerPrefsService.Instance.soundEnabled = soundEnabled;
            AudioListener.volume = (soundEnabled ? 1 : 0);
            cached = soundEnabled;
        }
	}
}
