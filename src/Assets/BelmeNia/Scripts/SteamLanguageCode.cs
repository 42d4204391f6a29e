/*
 * Translates the Steam client's UI language into the game's numeric language code. Awake locates
 * the Steam manager through the SteamManagerHolder object if one exists. GetSteamLanguageCode
 * queries Steam only when that manager exists and is enabled and Steam is initialized.
 */
using Steamworks;
using UnityEngine;

public class SteamLanguageCode : SingletonMono<SteamLanguageCode>
{
    #region Variables

    SteamManager steamManager;

    GameObject steamManagerHolder;

    #endregion Variables

    #region Unity Methods
    private void Awake()
    {
        steamManagerHolder = GameObject.Find("SteamManagerHolder");
        steamManager = null;

        if (steamManagerHolder != null)
            steamManager = steamManagerHolder.GetComponent<SteamManager>();
    }
    #endregion Unity Methods

    #region Steam Language Code Related Methods
    public int GetSteamLanguageCode()
    {
        // Returned when Steam is unavailable, so callers get 0 instead of a Steam-based code.
        int languageCode = 0;

        if (steamManager != null && steamManager.steamEnabled && SteamManager.Initialized)
        {
            // Matching is exact and case-sensitive against these Steam language names.
            switch (SteamUtils.GetSteamUILanguage())
            {
                case "english":
                    return 10;

                case "russian":
                    return 11;

                case "french":
                    return 12;

                case "german":
                    return 13;

                case "portuguese":
                    return 14;

                case "italian":
                    return 15;

                case "spanish":
                    return 16;

                case "polish":
                    return 17;

                case "koreana":
                    return 19;

                case "japanese":
                    return 20;

                case "schinese":
                    return 21;

                case "tchinese":
                    return 22;

                case "dutch":
                    return 23;

                case "swedish":
                    return 24;

                case "turkish":
                    return 25;
            }

            // Any Steam language not listed falls back to 10, the same code as english.
            return 10;
        }

        return languageCode;
    }
    #endregion Steam Language Code Related Methods
}
