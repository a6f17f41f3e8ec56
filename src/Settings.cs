/*
 * Runs the settings panel. Opening it freezes game input and closing it unfreezes it. The ambience
 * button toggles the saved global volume. The language dropdown saves its index, forces the
 * matching language and notifies LanguageChanged subscribers. Start restores the saved dropdown
 * index and shows only the Android store button.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;
using Google2u;
using DG.Tweening;


public class Settings : MonoBehaviour
{
    public delegate void SettingEvent();
    public static event SettingEvent LanguageChanged;
    public GameObject settingsView;


    public Dropdown dropdown;
    private bool languageChanged = false;

    public GameObject androidButton;
    public GameObject iOSButton;

    /// <summary>
    /// Dropdown indices map to this array by position, so the dropdown options must list languages
    /// in this order. Index 2 gives French, and any index past 12 throws.
    /// </summary>
    public static SystemLanguage[] RealLanguageIDs = {
            SystemLanguage.English,
            SystemLanguage.Spanish,
            SystemLanguage.French,
            SystemLanguage.Portuguese,
            SystemLanguage.Russian,
            SystemLanguage.ChineseSimplified,
            SystemLanguage.ChineseTraditional,
            SystemLanguage.Japanese,
            SystemLanguage.German,
            SystemLanguage.Italian,
            SystemLanguage.Korean,
            SystemLanguage.Thai,
            SystemLanguage.Indonesian
        };



    private void Start()
    {
        EnableStoreButton();        

        dropdown.value = PlayerPrefs.GetInt("dropdownIndex", 0);

    }

    public void ShowSettings()
    {
        settingsView.SetActive(true);

        MainGameManager.instance.inputFrozen = true;

    }

    public void EnableStoreButton()
    {
        androidButton.SetActive(true);
        iOSButton.SetActive(false);
    }

    public void OnClickAmbience()
    {
        // An unset key counts as 1, so the first click stores 0 and mutes. The next click stores 1
        // and restores full volume.
        int currentVolume = PlayerPrefs.GetInt("volume", 1);
        float newVolume = (currentVolume == 1 ? 0 : 1);
        PlayerPrefs.SetInt("volume", (int)newVolume);

        AudioController.SetGlobalVolume(newVolume);

    }

    void ForceLanguage(SystemLanguage option)
    {
        PlayerPrefs.SetInt("FORCEDLANGUAGE", (int)option);
        LocalizeText.CurrentLenguage = option;

        // The null check skips the call when nothing has subscribed.
        if (LanguageChanged != null)
            LanguageChanged();

    }

    public void OnCloseSettings()
    {
        settingsView.SetActive(false);
        MainGameManager.instance.inputFrozen = false;
    }

    public void DropdownValueChanged(Dropdown change)
    {
        PlayerPrefs.SetInt("dropdownIndex", change.value);

        ForceLanguage(RealLanguageIDs[change.value]);
    }

    public void OnClickRateUs()
    {
        NPBinding.Utility.OpenStoreLink(VoxelBusters.NativePlugins.NPSettings.Application.StoreIdentifier);
    }

    public void OnClickFolloUs()
    {
        Application.OpenURL("https://twitter.com/RensaVia");
    }


}
