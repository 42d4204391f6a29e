/*
 * Holds the per-level state of the card grid and the character, plus the counters that raise the
 * game stage as new cards appear. SetDataForThisLevel resets it and picks the grid size, and
 * CreateCardDataArray then builds the grid. characterCardData must be assigned before
 * IncreaseNewCardsCounter, which reads its maxHealth. Reaching the new-card threshold extends the
 * threshold, bumps gameStage and the capped coinsMultiplier, and adds difficultyIncreaseStep to
 * currentDifficulty. That multiplier then scales every gold payout.
 */
using System;
using UnityEngine;

//КЛАСС ДЛЯ ХРАНЕНИЯ ВСЕХ НЕОБХОДИМЫХ ИГРОВЫХ ПЕРЕМЕННЫХ

[Serializable]
public class LogicData {

    //ССЫЛКИ НА ОБЪЕКТЫ
    public CardData[,] cardsDataArray;
    public CardData characterCardData;
    public CardData lastCreatedCardData;
    public int IDcounter;


    private int totalDamageDealt;
    public int numberOfNewCards;

    public int gameStage;
    public float currentDifficulty;
    public float difficultyIncreaseStep;

    public int coinsMultiplier;
    public int maxMultiplier;

    public bool HPIncreaseCardShouldAppear;
    public int goldEarnedOnThisRound;

    private int gameLevel;
    private int totalNumberOfNewCardsToIncreaseStage;
    public int hurricaneRow;
    public int fireStormRow;
    public bool newRoom;
    public bool characterHasBombProtextion;
    public bool characterHasFireProtextion;
    public bool characterHasGreenPoisonProtextion;
    public int rowWidth;
    public int columnWidth;

    public bool evilVampireWasHit;

    public bool characterIsBlind;
    public int blindnessTimer;




    public LogicData()
    {
        
    }


    /// <summary>
    /// Must run before CreateCardDataArray, which sizes the grid from the rowWidth chosen here; it
    /// leaves the grid and character references null for the caller to fill.
    /// </summary>
    public void SetDataForThisLevel(LevelsData levelsData, int level, CARDS.CardSubType characterSubType, LogicPowers logicPowers)
    {
        gameLevel = level;

        cardsDataArray = null;
        characterCardData = null;
        lastCreatedCardData = null;
        goldEarnedOnThisRound = 0;

        //newStage
        currentDifficulty = levelsData.GetStartingDifficultyBasedOnGameLevel(level);
        difficultyIncreaseStep = levelsData.GetDifficultyIncreaseStepBasedOnLevel(level);
        maxMultiplier = levelsData.GetMaxMultiplierBasedOnGameLevel(level);
        IDcounter = 0;
        gameStage = 1;
        HPIncreaseCardShouldAppear = false;
        totalDamageDealt = 0;
        numberOfNewCards = 0;
        coinsMultiplier = 1;
        totalNumberOfNewCardsToIncreaseStage = 0;
        // 999 lies outside every row index a 3x3 or 4x4 grid can have.
        hurricaneRow = 999;
        fireStormRow = 999;
        newRoom = false;
        evilVampireWasHit = false;

        // Each of these three character subtypes grants one protection and leaves the other two
        // false; any other subtype gets none.
        characterHasBombProtextion = characterSubType == CARDS.CardSubType.CHARACTER_VIKING ? true : false;
        characterHasFireProtextion = characterSubType == CARDS.CardSubType.CHARACTER_MAGE ? true : false;
        characterHasGreenPoisonProtextion = characterSubType == CARDS.CardSubType.CHARACTER_ROGUE ? true : false;

        AssignCharacterProtextionsAccordingToSelectedPowers(logicPowers);

        if (level == 6 || level == 9)
        {
            rowWidth = 4;
            columnWidth = 4;
        } else
        {
            rowWidth = 3;
            columnWidth = 3;
        }

        characterIsBlind = false;
        blindnessTimer = 0;
    }

    public void CreateCardDataArray()
    {
        // Only a rowWidth of 3 gives a 3x3 grid; any other value gives 4x4, and columnWidth is not
        // consulted.
        if (rowWidth == 3)
        {
            cardsDataArray = new CardData[3, 3];
        } else
        {
            cardsDataArray = new CardData[4, 4];
        }
    }

    private void AssignCharacterProtextionsAccordingToSelectedPowers(LogicPowers logicPowers)
    {
    }



    private void InceraseTotalNumberOfCardsToInceraseDifficulty()
    {
        totalNumberOfNewCardsToIncreaseStage += GetNumberOfNewCardsToInceraseStage(characterCardData.maxHealth, currentDifficulty);
    }

    /// <summary>
    /// Maps max health minus difficulty to a card count: a margin of 6 or more needs 1 card, and a
    /// margin of 0 to -3 needs 27. A difference that matches no check, such as a fractional one
    /// between -5 and 6, reaches the final return of 26.
    /// </summary>
    private int GetNumberOfNewCardsToInceraseStage(int characterHealth, float difficulty)
    {
        if (characterHealth - difficulty >= 6)
        {
            return 1;
        }

        if (characterHealth - difficulty == 5)
        {
            return 4;
        }

        if (characterHealth - difficulty == 4)
        {
            return 7;
        }

        if (characterHealth - difficulty == 3)
        {
            return 12;
        }

        if (characterHealth - difficulty == 2)
        {
            return 14;
        }

        if (characterHealth - difficulty == 1)
        {
            return 18;
        }

        if (characterHealth - difficulty == 0)
        {
            return 27;
        }

        if (characterHealth - difficulty == -1)
        {
            return 27;
        }

        if (characterHealth - difficulty == -2)
        {
            return 27;
        }

        if (characterHealth - difficulty == -3)
        {
            return 27;
        }

        if (characterHealth - difficulty == -4)
        {
            return 26;
        }

        if (characterHealth - difficulty <= -5)
        {
            return 26;
        }

        return 26;
    }



    /// <summary>
    /// The first new card of a level seeds the threshold before counting. Example: maxHealth 10 and
    /// difficulty 5 give a margin of 5, so the threshold becomes 4; on the fourth card 4 &lt;= 4,
    /// so the threshold grows again and a new stage starts.
    /// </summary>
    public void IncreaseNewCardsCounter()
    {
        if (numberOfNewCards == 0)
        {
            InceraseTotalNumberOfCardsToInceraseDifficulty();
        }

        numberOfNewCards++;

        RecalculateCoinsMultiplierAndDifficulty();
    }

    private void RecalculateCoinsMultiplierAndDifficulty()
    {
        // The threshold is extended before NewGameStage, so the next step is sized with the
        // difficulty of the stage just finished.
        if (totalNumberOfNewCardsToIncreaseStage <= numberOfNewCards)
        {
            InceraseTotalNumberOfCardsToInceraseDifficulty();
            NewGameStage();
        }
    }

    public void IncreaseTotalDamageDealtCounter(int damage)
    {
        totalDamageDealt += damage;
    }

    /// <summary>
    /// Example with maxMultiplier 3: stages 1 to 4 give multipliers 1, 2, 3, 3.
    /// </summary>
    private void NewGameStage()
    {
        gameStage++;
        coinsMultiplier++;
        if (coinsMultiplier > maxMultiplier)
        {
            coinsMultiplier = maxMultiplier;
        }

        currentDifficulty += difficultyIncreaseStep;

    }

    /// <summary>
    /// Every tally receives plusGold times the current multiplier, e.g. 5 gold at multiplier 3 adds
    /// 15 to each; the achievements check runs only after all totals are raised.
    /// </summary>
    public void IncreaseGoldAndCallGoldAnimation(int plusGold, Graphics1 graphics, LevelControl levelControl)
    {
        goldEarnedOnThisRound += plusGold * coinsMultiplier;
        levelControl.goldRecievedOnThisLevel.Variable += plusGold * coinsMultiplier;
        levelControl.fakeRecievedGold1 += plusGold * coinsMultiplier;
        levelControl.fakeRecievedGold2 += plusGold * coinsMultiplier;
        graphics.GoldAnimation(coinsMultiplier);
        levelControl.menuManager.gameAndCharacterData.totalGoldEarned += plusGold * coinsMultiplier;
        levelControl.menuManager.gameAndCharacterData.totalGoldInPosession += plusGold * coinsMultiplier;
        levelControl.achievements.CheckGold();
    }


}
