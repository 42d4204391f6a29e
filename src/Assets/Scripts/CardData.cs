/*
 * Holds the complete mutable state of one board card: identity, grid position, health, timers for
 * status effects, trap directions, chest contents, ore stage, goblin loot and shields.
 * InstantiateEmpty puts a card back to its starting defaults, CopyValuesFromCardData1ToCardData2
 * duplicates one card's state into another instance field by field, and
 * FillRotatingTrapDirectionsDataForThisCard appends the facing directions for rotating traps based
 * on cardSubType. The direction list is the only reference-type field, and both reset and copy
 * handle it so that two cards never share one list.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class CardData
{
    public int ID;
    public int cardLevel;

    public CARDS.CardType cardType;
    public CARDS.CardSubType cardSubType;
    public CARDS.CardSubType weaponSubTypeInPosession;

    public int row;
    public int column;

    /// <summary>
    /// Not touched by InstantiateEmpty, but copied by CopyValuesFromCardData1ToCardData2.
    /// </summary>
    public int thisCardAgeInSteps;

    public int cardRotationInDegrees; //we need to know the rotation to correctly spawn fire. Spawn fire function can place fire in any direction, or only in the direction of the weapon, depending on the card type 
    
    public int health;
    public int maxHealth;
    
    public int bonus;
    public int mainWeaponAttackValue;
    public bool cardDied; //this is mainly used for barrels, since they have to explode AFTER player's weapon, instead of immediately

    public int poisonTimer;
    public bool wasPoisonedOnThisStep;
    public bool spiderIsHidden; //used for spiderling, initialized in reset before spawn
    
    public int healingTimer;

    public CardCurrentEffect currentEffect;
    public bool startedHealingOverTimeOnThisStep;
    public bool startedBurningOnThisStep;
    public int burningTimer;

    public int bombTimer;

    public int invincibleTimer;
    public bool becameInvincibleOnThisStep;

    public bool trapSpikesAreActive; //all spikes are alive by default
    /// <summary>
    /// Must be non-null before CopyValuesFromCardData1ToCardData2 writes into it or
    /// FillRotatingTrapDirectionsDataForThisCard adds to it; InstantiateEmpty allocates it.
    /// </summary>
    public List<LevelControl.Direction> trapDirectionsList; //used for rotating spikes

    public CARDS.CardType nextCardTypeAfterOpeningChest;
    public CARDS.CardSubType nextCardSubTypeAfterOpeningChest;

    public int oreStage;
    public CARDS.MaterialType material;

    public int goblinNumberOfSuccessfulRoberies;
    public int goblinsGold;

    /// <summary>
    /// The three shields get their false values only from these initializers; InstantiateEmpty
    /// leaves them as they are, while the copy method carries them over.
    /// </summary>
    public bool fireShield = false;
    public bool bombShield = false;
    public bool poisonShield = false;

    public int bombsCreatedByThisEvilGrenadier = 0;

    public bool clashBetweenThisCardAndTheOtherCardHappened = false;


    public bool thisCardIsElectric = false;
    public bool cardWasHitByLightninginThisTurn = false;
    /// <summary>
    /// A card holds one current effect at a time; NULL means none.
    /// </summary>
    public enum CardCurrentEffect
    {
        NULL,
        BURNING,
        HEALING,
        POISONED,
        INVINCIBLE
    }

    /// <summary>
    /// Resets almost every field to starting values; thisCardAgeInSteps and the three shield flags
    /// are the fields it leaves unchanged.
    /// </summary>
    public void InstantiateEmpty()
    {
        thisCardIsElectric = false;
        cardWasHitByLightninginThisTurn = false;

        bombsCreatedByThisEvilGrenadier = 0;

        ID = 0;
        cardLevel = 0;

        row = 0;
        column = 0;

        cardRotationInDegrees = 0;

        cardType = CARDS.CardType.NULL;

        cardSubType = CARDS.CardSubType.NULL;
        weaponSubTypeInPosession = CARDS.CardSubType.NULL;

        this.health = 0;
        maxHealth = 0;

        bonus = 0;
        mainWeaponAttackValue = 0;

        cardDied = false;

        // Poison and healing timers start at 3, the bomb timer at 5, and the burning and
        // invincible timers at 0.
        poisonTimer = 3;
        wasPoisonedOnThisStep = false;

        healingTimer = 3;

        invincibleTimer = 0;

        currentEffect = CardCurrentEffect.NULL;
        startedHealingOverTimeOnThisStep = false;
        startedBurningOnThisStep = false;
        becameInvincibleOnThisStep = false;

        burningTimer = 0;

        bombTimer = 5;

        trapSpikesAreActive = true;
        // Assigns a fresh list instead of clearing, so a list that another reference still holds
        // is left alone.
        trapDirectionsList = new List<LevelControl.Direction>();

        nextCardTypeAfterOpeningChest = CARDS.CardType.NULL;
        nextCardSubTypeAfterOpeningChest = CARDS.CardSubType.NULL;
        spiderIsHidden = false;

        // Ore begins at stage 4.
        oreStage = 4;
        material = CARDS.MaterialType.NULL;

        goblinNumberOfSuccessfulRoberies = 0;
        goblinsGold = 0;

        clashBetweenThisCardAndTheOtherCardHappened = false;
    }

    /// <summary>
    /// Copies from cardData1 into cardData2. All fields are copied, including the shields and age
    /// that InstantiateEmpty skips, and trap directions are copied item by item so the two cards
    /// end up with separate lists.
    /// </summary>
    public static void CopyValuesFromCardData1ToCardData2(CardData cardData1, CardData cardData2)
    {
        cardData2.thisCardIsElectric = cardData1.thisCardIsElectric;
        cardData2.cardWasHitByLightninginThisTurn = cardData1.cardWasHitByLightninginThisTurn;

        cardData2.bombsCreatedByThisEvilGrenadier = cardData1.bombsCreatedByThisEvilGrenadier;

        cardData2.ID = cardData1.ID;
        cardData2.cardLevel = cardData1.cardLevel;

        cardData2.clashBetweenThisCardAndTheOtherCardHappened = cardData1.clashBetweenThisCardAndTheOtherCardHappened;

        cardData2.cardType = cardData1.cardType;
        cardData2.cardSubType = cardData1.cardSubType;
        cardData2.weaponSubTypeInPosession = cardData1.weaponSubTypeInPosession;

        cardData2.row = cardData1.row;
        cardData2.column = cardData1.column;

        cardData2.cardRotationInDegrees = cardData1.cardRotationInDegrees;

        cardData2.health = cardData1.health;
        cardData2.maxHealth = cardData1.maxHealth;

        cardData2.bonus = cardData1.bonus;

        cardData2.burningTimer = cardData1.burningTimer;

        cardData2.mainWeaponAttackValue = cardData1.mainWeaponAttackValue;

        cardData2.poisonTimer = cardData1.poisonTimer;

        cardData2.currentEffect = cardData1.currentEffect;

        cardData2.wasPoisonedOnThisStep = cardData1.wasPoisonedOnThisStep;
        cardData2.becameInvincibleOnThisStep = cardData1.becameInvincibleOnThisStep;

        cardData2.healingTimer = cardData1.healingTimer;
        cardData2.invincibleTimer = cardData1.invincibleTimer;
        cardData2.startedHealingOverTimeOnThisStep = cardData1.startedHealingOverTimeOnThisStep;
        cardData2.startedBurningOnThisStep = cardData1.startedBurningOnThisStep;

        cardData2.bombTimer = cardData1.bombTimer;

        cardData2.trapSpikesAreActive = cardData1.trapSpikesAreActive;
        // Clearing first keeps the destination's old directions from piling up ahead of the copied
        // ones.
        cardData2.trapDirectionsList.Clear();

        foreach (LevelControl.Direction direction in cardData1.trapDirectionsList)
            cardData2.trapDirectionsList.Add(direction);

        cardData2.nextCardTypeAfterOpeningChest = cardData1.nextCardTypeAfterOpeningChest;
        cardData2.nextCardSubTypeAfterOpeningChest = cardData1.nextCardSubTypeAfterOpeningChest;
        cardData2.spiderIsHidden = cardData1.spiderIsHidden;

        cardData2.oreStage = cardData1.oreStage;
        cardData2.material = cardData1.material;

        cardData2.thisCardAgeInSteps = cardData1.thisCardAgeInSteps;

        cardData2.goblinNumberOfSuccessfulRoberies = cardData1.goblinNumberOfSuccessfulRoberies;
        cardData2.goblinsGold = cardData1.goblinsGold;

        cardData2.fireShield = cardData1.fireShield;
        cardData2.bombShield = cardData1.bombShield;
        cardData2.poisonShield = cardData1.poisonShield;
    }

    /// <summary>
    /// Appends without clearing, so it should follow a reset; a second call would duplicate the
    /// entries. Subtypes not listed add nothing. Every set starts at UP: two-direction variants use
    /// either the opposite side (UP, DOWN) or the adjacent side (UP, RIGHT), and three-direction
    /// variants leave out LEFT.
    /// </summary>
    public void FillRotatingTrapDirectionsDataForThisCard()
    {
        switch (cardSubType)
        {
            case CARDS.CardSubType.ROTATING_SPIKES_1:
                trapDirectionsList.Add(LevelControl.Direction.UP);
                break;
            case CARDS.CardSubType.ROTATING_SPIKES_2_1:
                trapDirectionsList.Add(LevelControl.Direction.UP);
                trapDirectionsList.Add(LevelControl.Direction.DOWN);
                break;
            case CARDS.CardSubType.ROTATING_SPIKES_2_2:
                trapDirectionsList.Add(LevelControl.Direction.UP);
                trapDirectionsList.Add(LevelControl.Direction.RIGHT);
                break;
            case CARDS.CardSubType.ROTATING_SPIKES_3:
                trapDirectionsList.Add(LevelControl.Direction.UP);
                trapDirectionsList.Add(LevelControl.Direction.RIGHT);
                trapDirectionsList.Add(LevelControl.Direction.DOWN);
                break;

            // Cannons use the same direction sets as the matching spike variants.
            case CARDS.CardSubType.ROTATING_CANNON_1:
                trapDirectionsList.Add(LevelControl.Direction.UP);
                break;
            case CARDS.CardSubType.ROTATING_CANNON_2_1:
                trapDirectionsList.Add(LevelControl.Direction.UP);
                trapDirectionsList.Add(LevelControl.Direction.DOWN);
                break;
            case CARDS.CardSubType.ROTATING_CANNON_2_2:
                trapDirectionsList.Add(LevelControl.Direction.UP);
                trapDirectionsList.Add(LevelControl.Direction.RIGHT);
                break;
            case CARDS.CardSubType.ROTATING_CANNON_3:
                trapDirectionsList.Add(LevelControl.Direction.UP);
                trapDirectionsList.Add(LevelControl.Direction.RIGHT);
                trapDirectionsList.Add(LevelControl.Direction.DOWN);
                break;
        }
    }
}
