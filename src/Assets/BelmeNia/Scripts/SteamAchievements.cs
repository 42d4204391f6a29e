/*
 * Reports local unlock progress to Steam achievements. Awake looks up the GameManager's
 * MenuManager to borrow its shared save-data objects, and finds the Steam manager if a
 * SteamManagerHolder object exists. CheckIfDifferentAchievementsWereUnlockedAndSendInfoToSteam
 * reads flags from that data. For each set flag it calls UnlockSteamAchievement, which asks Steam
 * first and sets and stores only achievements not yet unlocked. Nothing is sent when Steam is
 * absent, disabled or not initialized.
 */
using Steamworks;
using UnityEngine;

public class SteamAchievements : SingletonMono<SteamAchievements>
{
    #region Variables

    /// <summary>
    /// Shared data objects borrowed from MenuManager in Awake; their flags decide which
    /// achievements are reported.
    /// </summary>
    GameAndCharacterData gameAndCharacterData;
    SteamManager steamManager;
    GameObject steamManagerHolder;
    DungeonsHighScoresAndUnlocks dungeonHighScoresAndUnlocks;

    #endregion Variables

    #region Unity Methods
    private void Awake()
    {
        // A GameObject named GameManager with a MenuManager must exist when this awakes; the data
        // references are copied from it once here.
        MenuManager menuManager = GameObject.Find("GameManager").GetComponent<MenuManager>();

        steamManagerHolder = GameObject.Find("SteamManagerHolder");
        // Stays null when no holder object is found, which turns the achievement check into a
        // no-op.
        steamManager = null;

        if (steamManagerHolder != null)
            steamManager = steamManagerHolder.GetComponent<SteamManager>();

        gameAndCharacterData = menuManager.gameAndCharacterData;
        dungeonHighScoresAndUnlocks = menuManager.dungeonsHighScoresAndUnlocks;
    }
    #endregion Unity Methods

    #region Achievement's Methods

    public void CheckIfDifferentAchievementsWereUnlockedAndSendInfoToSteam()
    {
        // The manager must exist, be enabled and Steam must be initialized; otherwise nothing is
        // checked or sent.
        if (steamManager != null && steamManager.steamEnabled && SteamManager.Initialized)
        {
            #region Check If Different Achievements Were Unlocked And Send Info To Steam

            // Every flag is rechecked on each call, so repeated calls are fine: achievements Steam
            // already holds are skipped inside UnlockSteamAchievement. Flag indices do not follow
            // the order of the achievement IDs.
            if (gameAndCharacterData.achievementUnlocked[0] == true)       //level 4 achievement
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_4");

            if (gameAndCharacterData.achievementUnlocked[1] == true)       //level 11 achievement
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_11");

            if (gameAndCharacterData.achievementUnlocked[2] == true)
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_1");

            if (gameAndCharacterData.achievementUnlocked[3] == true)       //level 17 achievement
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_17");

            if (gameAndCharacterData.achievementUnlocked[4] == true)       //level 12 achievement
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_12");

            if (gameAndCharacterData.achievementUnlocked[5] == true)       //level 15 achievement
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_15");

            if (gameAndCharacterData.achievementUnlocked[6] == true)       //level 16 achievement
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_16");

            if (gameAndCharacterData.achievementUnlocked[7] == true)       //level 9 achievement
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_9");

            if (gameAndCharacterData.achievementUnlocked[8] == true)       //level 18 achievement
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_18");

            // Character unlocks start at index 1; index 0 is not tied to any achievement here.
            if (gameAndCharacterData.thisCharacterUnlocked[1] == true)      //character2
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_0");

            if (gameAndCharacterData.thisCharacterUnlocked[2] == true)      //character3
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_2");

            if (gameAndCharacterData.thisCharacterUnlocked[3] == true)      //character4
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_3");

            if (gameAndCharacterData.thisCharacterUnlocked[4] == true)      //character5
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_10");

            if (gameAndCharacterData.thisCharacterUnlocked[5] == true)      //character6
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_5");

            if (gameAndCharacterData.thisCharacterUnlocked[6] == true)      //character7
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_6");

            if (gameAndCharacterData.thisCharacterUnlocked[7] == true)      //character8
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_7");

            if (gameAndCharacterData.thisCharacterUnlocked[8] == true)      //character/hero 11
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_13");

            if (gameAndCharacterData.thisCharacterUnlocked[9] == true)      //character/hero 12
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_14");

            // This achievement depends on dungeon index 14 being unlocked rather than on a
            // character flag.
            if (dungeonHighScoresAndUnlocks.GetIfThisDungeonIsUnlocked(14) == true)      //character/hero 13
                UnlockSteamAchievement("NEW_ACHIEVEMENT_1_19");

            #endregion Check If Different Achievements Were Unlocked And Send Info To Steam
        }
    }

    public void LockAllAchievements()
    {
        if (SteamManager.Initialized && SteamManager.s_instance.steamEnabled)
        {
        }
    }

    private void UnlockSteamAchievement(string ID)
    {
        print("trying to unlock achievement " + ID);

        // Querying first avoids setting and storing an achievement Steam already reports as
        // unlocked.
        if (TrueIfAchievementAlreadyUnlocked(ID) == false)
        {
            print("unlocking achievement " + ID);
            SteamUserStats.SetAchievement(ID);
            // Stats are stored after each single unlock, so one check call can issue several store
            // requests.
            SteamUserStats.StoreStats();
        }
    }

    private void LockSteamAchievment(string ID)
    {
        if (TrueIfAchievementAlreadyUnlocked(ID) == true)
        {
            SteamUserStats.ClearAchievement(ID);
        }
    }

    private bool TrueIfAchievementAlreadyUnlocked(string achievementID)
    {
        bool achievementAlreadyUnlocked = false;
        // Steam writes the achievement's unlocked state into the out flag, and that flag is what
        // this method returns.
        SteamUserStats.GetAchievement(achievementID, out achievementAlreadyUnlocked);

        return achievementAlreadyUnlocked;
    }

    #endregion Achievement's Methods
}
