/*
 * Tracks achievement progress counters and unlock flags that live in the shared
 * gameAndCharacterData object taken from MenuManager. Awake fetches the sibling components and
 * Start copies the data reference, so no public method should run before Start. Clash handlers
 * keep streaks: a chest resets the monster streak in slot 0 and the bat streak in slot 4 and adds
 * to slot 5, a monster extends slot 0 and, for bats, slot 4, and any other card resets both. Each
 * unlock sets its flag and shows the unlocked panel only while the flag is still false;
 * CheckForUnlockedStuff also scans characters, dungeons and powers, then hands over to the
 * SteamAchievements singleton.
 */
using System;
using System.Linq;
using UnityEngine;

public class Achievements : MonoBehaviour
{
    /// <summary>
    /// Null until Start runs, so every method below throws NullReferenceException if called before
    /// then.
    /// </summary>
    GameAndCharacterData gameAndCharacterData;
    MenuManager menuManager;
    CARDS cards;

    void Awake()
    {
        // Both components must sit on the same GameObject, because GetComponent returns null
        // otherwise.
        menuManager = GetComponent<MenuManager>();
        cards = GetComponent<CARDS>();
    }

    void Start ()
    {
        // Read in Start, which Unity runs after every Awake, so MenuManager's own Awake can have
        // filled this field first.
        gameAndCharacterData = menuManager.gameAndCharacterData;

    }

    /// <summary>
    /// Clears the monster streak and the ruby count so they count within one run; the bat streak
    /// and the other slots keep their values.
    /// </summary>
    public void NullifyTemporaryCountersInTheBeginningOfTheGame()
    {
        gameAndCharacterData.achievementProgress[0] = 0; //main score, because during the last twelve levels there was only one monster type
        gameAndCharacterData.achievementProgress[2] = 0;
    }

    void ClashWithChest()
    {
        // Opening a chest breaks both the bat streak and the monster streak.
        gameAndCharacterData.achievementProgress[4] = 0;
        gameAndCharacterData.achievementProgress[0] = 0;
        gameAndCharacterData.achievementProgress[5]++;

        // The flag check keeps the panel to a single showing, while the counter goes on rising
        // after unlock.
        if (gameAndCharacterData.achievementProgress[5] >= gameAndCharacterData.achievementTargetValue[5] && !gameAndCharacterData.achievementUnlocked[5])
        {
            gameAndCharacterData.achievementUnlocked[5] = true;
            menuManager.ShowAchievementsUnlockedPanel();
        }
    }

    public void ClashWithMonster(CARDS.CardSubType subType) //main score, because during the last twelve levels there was only one monster type
    {
        gameAndCharacterData.achievementProgress[0]++;

        // Uses a fixed threshold of 12 rather than achievementTargetValue[0], so the twelfth
        // monster clash in a row unlocks it.
        if (gameAndCharacterData.achievementProgress[0] >= 12 && !gameAndCharacterData.achievementUnlocked[0])
        {
            gameAndCharacterData.achievementUnlocked[0] = true;
            menuManager.ShowAchievementsUnlockedPanel();
        }

        // Slot 4 counts bats in a row, and any non-bat monster resets it; for example bat, bat,
        // then a non-bat monster leaves 0.
        if (cards.listOfAllBats.Contains(subType))
        {
            gameAndCharacterData.achievementProgress[4]++;

            if (gameAndCharacterData.achievementProgress[4] >= 6 && !gameAndCharacterData.achievementUnlocked[4])
            {
                gameAndCharacterData.achievementUnlocked[4] = true;
                menuManager.ShowAchievementsUnlockedPanel();
            }
        }
        else
            gameAndCharacterData.achievementProgress[4] = 0;
    }

    public void ClashWithCardOfTypeAndSubtype(CARDS.CardType type, CARDS.CardSubType subType)
    {
        if (type == CARDS.CardType.CHEST)
            ClashWithChest();
        else if (type == CARDS.CardType.ENEMY)
            ClashWithMonster(subType);
        else
        {
            // Any card that is neither chest nor enemy ends both streaks.
            gameAndCharacterData.achievementProgress[4] = 0;
            gameAndCharacterData.achievementProgress[0] = 0;
        }
    }
        
    public void CheckForUnlockedStuff()
    {
        if (!gameAndCharacterData.achievementUnlocked[3])
        {
            bool allCharactersUnlocked = true;

            // Checks only the first 10 character flags, and the first locked one stops the scan.
            for (int i = 0; i < 10; i++)
            {
                if (!gameAndCharacterData.thisCharacterUnlocked[i])
                {
                    allCharactersUnlocked = false;
                    break;
                }
            }

            if (allCharactersUnlocked && !gameAndCharacterData.achievementUnlocked[3])
            {
                gameAndCharacterData.achievementUnlocked[3] = true;
                menuManager.ShowAchievementsUnlockedPanel();
            }
        }

        if (!gameAndCharacterData.achievementUnlocked[1])
        {
            int numberOfDungeonsUnlocked = 0;

            for (int i = 0; i < 10; i++)
            {
                // Counts unlocked dungeons 0 to 9; any five of them are enough.
                if (menuManager.dungeonsHighScoresAndUnlocks.GetIfThisDungeonIsUnlocked(i))
                    numberOfDungeonsUnlocked++;
            }

            if (numberOfDungeonsUnlocked >= 5 && !gameAndCharacterData.achievementUnlocked[1])
            {
                gameAndCharacterData.achievementUnlocked[1] = true;
                menuManager.ShowAchievementsUnlockedPanel();
            }
        }

        if (!gameAndCharacterData.achievementUnlocked[6])
        {
            bool allPowersUnlocked = true;

            for (int i = 0; i < 12; i++) //12 powers
            {
                if (!gameAndCharacterData.thisPowerUnlocked[i])
                {
                    allPowersUnlocked = false;
                    break;
                }
            }

            if (allPowersUnlocked && !gameAndCharacterData.achievementUnlocked[6])
            {
                gameAndCharacterData.achievementUnlocked[6] = true;
                menuManager.ShowAchievementsUnlockedPanel();
            }
        }

        // Runs on every call, even when no local unlock happened above.
        SingletonMono<SteamAchievements>.Instance.CheckIfDifferentAchievementsWereUnlockedAndSendInfoToSteam();
    }

    public void RubiesCreated()
    {
        if (!gameAndCharacterData.achievementUnlocked[2])
        {
            // Each call adds 3, so the 30 target is reached on the tenth call in a run; the count
            // is cleared at game start.
            gameAndCharacterData.achievementProgress[2] += 3;

            if (gameAndCharacterData.achievementProgress[2] >= 30 && !gameAndCharacterData.achievementUnlocked[2])
            {
                gameAndCharacterData.achievementUnlocked[2] = true;
                menuManager.ShowAchievementsUnlockedPanel();
            }
        }
    }

    public void CheckGold()
    {
        if (!gameAndCharacterData.achievementUnlocked[7])
        {
            // Mirrors current gold rather than the most ever held, so shown progress can go down.
            gameAndCharacterData.achievementProgress[7] = gameAndCharacterData.totalGoldInPosession;

            if (gameAndCharacterData.totalGoldInPosession >= gameAndCharacterData.achievementTargetValue[7] && !gameAndCharacterData.achievementUnlocked[7])
            {
                gameAndCharacterData.achievementUnlocked[7] = true;
                menuManager.ShowAchievementsUnlockedPanel();
            }
        }
    }

    public void CheckHighScore(int score)
    {
        if (!gameAndCharacterData.achievementUnlocked[8])
        {
            // Keeps the best score seen; for example scores of 40 then 25 leave 40.
            if (score > gameAndCharacterData.achievementProgress[8])
                gameAndCharacterData.achievementProgress[8] = score;

            if (gameAndCharacterData.achievementProgress[8] >= gameAndCharacterData.achievementTargetValue[8] && !gameAndCharacterData.achievementUnlocked[8])
            {
                gameAndCharacterData.achievementUnlocked[8] = true;
                menuManager.ShowAchievementsUnlockedPanel();
            }
        }
    }
}
