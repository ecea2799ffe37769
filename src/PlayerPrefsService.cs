/*
 * Persists app settings and progress in PlayerPrefs behind typed properties. Booleans are stored
 * as ints, 1 for true and 0 for false. Each property supplies its own default for a missing key:
 * sound on, both levels at 1, and the other flags off.
 */
using UnityEngine;

public class PlayerPrefsService : SingletonBehaviour<PlayerPrefsService>
{
    /// <summary>
    /// Key strings are part of the saved data, so renaming one loses any value stored under the old
    /// key.
    /// </summary>
    private static readonly string _NO_ADS = "noAds";
    public bool noAds
    {
        get { return GetBool(_NO_ADS, false); }
        set { SetBool(_NO_ADS, value); }
    }

    private static readonly string _SOUND_ENABLED = "soundEnabled";
    public bool soundEnabled
    {
        get { return GetBool(_SOUND_ENABLED, true); }
        set { SetBool(_SOUND_ENABLED, value); }
    }

    private static readonly string _CURRENT_LEVEL = "currentLevel";
    public int currentLevel
    {
        get { return PlayerPrefs.GetInt(_CURRENT_LEVEL, 1); }
        set { PlayerPrefs.SetInt(_CURRENT_LEVEL, value); }
    }

    private static readonly string _SAVED_LEVEL = "savedLevel";
    public int savedLevel
    {
        get { return PlayerPrefs.GetInt(_SAVED_LEVEL, 1); }
        set { PlayerPrefs.SetInt(_SAVED_LEVEL, value); }
    }

    private static readonly string _AUTO_AUTHENTICATE = "autoAuthenticate";
    public bool autoAuthenticate
    {
        get { return GetBool(_AUTO_AUTHENTICATE, false); }
        set { SetBool(_AUTO_AUTHENTICATE, value); }
    }

    private static readonly string _HINTS_INFO_DIALOG_SEEN = "hintsInfoDialogSeen";
    public bool hintsInfoDialogSeen
    {
        get { return GetBool(_HINTS_INFO_DIALOG_SEEN, false); }
        set { SetBool(_HINTS_INFO_DIALOG_SEEN, value); }
    }

    /// <summary>
    /// The bundle ID itself is the key, so it shares one key space with the named settings above.
    /// </summary>
    public void SetCrossPromoLinkClicked(string bundleID)
    {
        SetBool(bundleID, true);
    }

    public bool GetCrossPromoLinkClicked(string bundleID)
    {
        return GetBool(bundleID, false);
    }
    
    public bool GetBool(string key, bool defaultValue)
    {
        int defaultInt = defaultValue ? 1 : 0;
        // Any positive stored value reads as true; zero or a negative value reads as false.
        return PlayerPrefs.GetInt(key, defaultInt) > 0;
    }

    public void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
