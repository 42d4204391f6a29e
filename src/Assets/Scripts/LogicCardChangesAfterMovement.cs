/*
 * Runs the board's turn-end update after the character finishes a move. It ticks timers for
 * blindness, bombs, poison, burning, healing and invincibility, handles board-wide events such as
 * a room change or a hurricane or fire-storm row, and lets special enemies, traps and health cards
 * act. ChangeAllCardsDataAfterMovementIsFinished is the only public entry point: it walks the
 * shared cardsDataArray held in levelControl.logicData, sends each card to a handler for its type,
 * then runs enemy abilities, ages every card and checks for an electric-pair hit. Handlers change
 * CardData in place and queue animations through Graphics1, and they only ever raise the ref
 * delay, to the longest wait those animations need.
 */
using UnityEngine;
using System;

/// <summary>
/// Awake fetches LogicNewRoom, LevelControl, CARDS, LogicHelperMethods and Graphics1 with
/// GetComponent, so all of them must sit on this same GameObject. If one is absent, its field stays
/// null and the first turn that uses it throws a NullReferenceException.
/// </summary>
public class LogicCardChangesAfterMovement : MonoBehaviour {
    private LogicHelperMethods logicHelperMethods;
    private CARDS cards;
    private Graphics1 graphics;
    private LevelControl levelControl;
    private LogicNewRoom logicNewRoom;
    /// <summary>
    /// Character health saved by the previous call. It stays 0 until the first full turn has run,
    /// and the wooden-totem check in ChangeEnemyCard reads 0 as "no earlier turn" and skips its
    /// healing.
    /// </summary>
    private int characterHealthOnThePreviousTurn;
    /// <summary>
    /// Character health captured at the start of the current call, before this turn's hazards
    /// change it. At the end of the call it is copied into the previous-turn field, so the gap
    /// between the two snapshots covers everything that changed health between the starts of two
    /// consecutive calls.
    /// </summary>
    private int characterHealthOnThisTurn;

    /// <summary>
    /// Unity calls Awake once, before any Start, so the entry method can be called from Start or
    /// later without the cached references being null, provided the components exist.
    /// </summary>
    void Awake() {
        logicNewRoom = gameObject.GetComponent<LogicNewRoom>();
        levelControl = gameObject.GetComponent<LevelControl>();
        cards = gameObject.GetComponent<CARDS>();
        logicHelperMethods = gameObject.GetComponent<LogicHelperMethods>();
        graphics = gameObject.GetComponent<Graphics1>();
        // Zero means no turn has been recorded yet; ChangeEnemyCard depends on that meaning for
        // the totem.
        characterHealthOnThePreviousTurn = 0;
        characterHealthOnThisTurn = 0;
    }

    /// <summary>
    /// The caller passes in its current post-move delay. Every branch here only lifts it with
    /// Mathf.Max or an "if smaller" test, never lowers it, so afterwards it holds the longest wait
    /// any queued effect asked for. Example: the caller passes 0.2, a hurricane row fires and lifts
    /// it to 0.5, and a vampire teleport later lifts it to 1.0. The order of steps is: timers and
    /// flags, the blacksmith weapon check, a room change (which returns early), hurricane, fire
    /// storm, the game-over exit, bomb ticks, per-type handlers, creature abilities, aging, the
    /// electric check and the health snapshot.
    /// </summary>
    public void ChangeAllCardsDataAfterMovementIsFinished(ref float changesAfterMovementDelay) {
        // Blindness and the lightning flags are settled before anything else, so later steps see
        // this turn's values.
        ProcessBlindnessTimer();
        SwitchHitByLightningToFalseToAllCards();
        // The snapshot is taken before hurricane, fire-storm, creature or electric damage is
        // applied in this call.
        characterHealthOnThisTurn = levelControl.logicData.characterCardData.health;

        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;

        // Only the blacksmith character is affected. Once its main weapon's attack has been worn
        // down to 0 or below, logicCollision.TakeWeaponFromtheArray runs before any other change
        // this turn.
        if (levelControl.logicData.characterCardData.cardSubType == CARDS.CardSubType.CHARACTER_BLACKSMITH) {
            if (levelControl.logicData.characterCardData.mainWeaponAttackValue <= 0) {
                levelControl.logicCollision.TakeWeaponFromtheArray();
            }
        }

        // A room change rebuilds the board and ends the call at once. Hurricane, fire storm, bomb
        // ticks, per-card handlers, abilities, aging, the electric check and the snapshot copy are
        // all skipped that turn. The flag is cleared after ChangeRoom, so the next call runs
        // normally.
        if (levelControl.logicData.newRoom) {
            ChangeRoom();
            levelControl.logicData.newRoom = false;
            return;
        }

        // hurricaneRow works as a one-shot request. Any value below rowWidth names the first-index
        // row to wipe, and writing 999 afterwards pushes it out of range so the wipe happens only
        // once.
        if (levelControl.logicData.hurricaneRow < rowWidth) {
            if (changesAfterMovementDelay < 0.5f) {
                changesAfterMovementDelay = 0.5f;
            }
            int row = levelControl.logicData.hurricaneRow;
            // Each cell of that row becomes a NULL-type, NULL-subtype card, with animation delays
            // staggered at 0, 0.1 and 0.2 seconds. Index 3 is handled only when rowWidth is 4, and
            // it reuses the 0.2 second delay.
            levelControl.logicNewCard.ChangeAndAnimateCardAtThisLocation(row, 0, CARDS.CardType.NULL, CARDS.CardSubType.NULL, 0, false, 0f);
            levelControl.logicNewCard.ChangeAndAnimateCardAtThisLocation(row, 1, CARDS.CardType.NULL, CARDS.CardSubType.NULL, 0, false, 0.1f);
            levelControl.logicNewCard.ChangeAndAnimateCardAtThisLocation(row, 2, CARDS.CardType.NULL, CARDS.CardSubType.NULL, 0, false, 0.2f);
            if (rowWidth == 4) {
                levelControl.logicNewCard.ChangeAndAnimateCardAtThisLocation(row, 3, CARDS.CardType.NULL, CARDS.CardSubType.NULL, 0, false, 0.2f);
            }
            levelControl.logicData.hurricaneRow = 999; //empty next "row"
        }

        // Uses the same one-shot sentinel scheme as the hurricane. Each cell in the named row is
        // attacked from a distance as a fire wand for 5 damage, with the same 0, 0.1, 0.2 second
        // stagger.
        if (levelControl.logicData.fireStormRow < rowWidth) {
            if (changesAfterMovementDelay < 0.5f) {
                changesAfterMovementDelay = 0.5f;
            }
            int row = levelControl.logicData.fireStormRow;
            CardTakesDamageFromFireStorm(levelControl.logicData.cardsDataArray[row, 0], 0f);
            CardTakesDamageFromFireStorm(levelControl.logicData.cardsDataArray[row, 1], 0.1f);
            CardTakesDamageFromFireStorm(levelControl.logicData.cardsDataArray[row, 2], 0.2f);
            if (rowWidth == 4) {
                CardTakesDamageFromFireStorm(levelControl.logicData.cardsDataArray[row, 3], 0.2f);
            }
            levelControl.logicData.fireStormRow = 999; //empty next "row"
        }

        // Once the game state is GAMEOVER, the rest of the turn is skipped. That includes bomb
        // ticks, creature actions, aging, the electric check and the copy into
        // characterHealthOnThePreviousTurn.
        if (levelControl.gameState == LevelControl.GameState.GAMEOVER) {
            return;
        }

        // Every cell whose subtype is in cards.BombsList counts down one step and redraws its bomb
        // sprite. This runs before the per-type pass so that ChangeTrapCard sees the new value in
        // the same call. Example: a grenadier bomb created with timer 5 is not ticked on the turn
        // it appears, which comes later in the call. It reads 4, 3, 2, 1 on the next four turns
        // and reaches 0, and explodes, on the fifth.
        for (int i = 0; i < rowWidth; i++) {
            for (int j = 0; j < columnWidth; j++) {
                if (cards.BombsList.Contains(levelControl.logicData.cardsDataArray[i, j].cardSubType)) {
                    levelControl.logicData.cardsDataArray[i, j].bombTimer--;
                    graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.cardsDataArray[i, j], new CardAnimationInstruction(CardGraphics.AnimationType.BOMB_SHOW_NEW_SPRITE));
                }
            }
        }

        // Each card is sent to a handler by its card type. Types without a case here, such as COIN
        // or RARE_BONUS, get no per-turn change from this loop. The character's own cell is
        // reached through the CHARACTER case.
        for (int i = 0; i < rowWidth; i++) {
            for (int j = 0; j < columnWidth; j++) {
                switch (levelControl.logicData.cardsDataArray[i, j].cardType) {
                    case CARDS.CardType.WEAPON:
                        ChangeWeaponCard(levelControl.logicData.cardsDataArray[i, j], ref changesAfterMovementDelay);
                        break;
                    case CARDS.CardType.CHARACTER:
                        ChangeCharacterCard(levelControl.logicData.cardsDataArray[i, j], ref changesAfterMovementDelay);
                        break;
                    case CARDS.CardType.ENEMY:
                        ChangeEnemyCard(levelControl.logicData.cardsDataArray[i, j], ref changesAfterMovementDelay);
                        break;
                    case CARDS.CardType.TRAP:
                        ChangeTrapCard(levelControl.logicData.cardsDataArray[i, j], ref changesAfterMovementDelay);
                        break;
                    case CARDS.CardType.HEALTH:
                        ChangeHealthCard(levelControl.logicData.cardsDataArray[i, j], ref changesAfterMovementDelay);
                        break;
                }
            }
        }
        // Creature abilities wait until the character card is at least one step old. Age is raised
        // only by IncreaseAllCardsAge at the end of a call, so they do not run on the first call
        // after the character card starts at age 0. The order below fixes which damage lands
        // first: rogue, alchemist, thief, skeleton archer, evil cactus, grenadier, then vampire.
        if (levelControl.logicData.characterCardData.thisCardAgeInSteps > 0) {
            EvilRogueAttacksHeroBelow(ref changesAfterMovementDelay);
            EvilAlchemistHealsHimself(ref changesAfterMovementDelay);
            EvilThiefShootsAtTheCharacter(ref changesAfterMovementDelay);
            SkeletonArcherShootsAtCharacter(ref changesAfterMovementDelay);
            DealSpikeDamageFromEvilCactus(ref changesAfterMovementDelay);
            EvilGrenadierTurnsEmptyCardsToBombs(ref changesAfterMovementDelay);
            // A vampire hit this turn teleports instead of feeding. The flag is cleared only
            // inside this age-gated branch, so it stays set until a turn where the abilities run.
            if (levelControl.logicData.evilVampireWasHit) {
                TeleportEvilVampireToARandomCard(ref changesAfterMovementDelay);
                levelControl.logicData.evilVampireWasHit = false;
            } else {
                HealEvilVampire(ref changesAfterMovementDelay);
            }
        }

        // Aging comes after every handler, so checks such as the goblin's thisCardAgeInSteps == 0
        // in this call still see the ages from before the increment.
        IncreaseAllCardsAge();
        // The electric check runs after the abilities, so its 2 damage stacks on any damage dealt
        // above in the same call.
        ReceiveElectricDamageIfCharacterIsBetweenElectricCards();
        characterHealthOnThePreviousTurn = characterHealthOnThisTurn;
    }


    private void ChangeWeaponCard(CardData cardData, ref float changesAfterMovementDelay) {
    }

    /// <summary>
    /// Clears cardWasHitByLightninginThisTurn on every cell at the start of each turn's processing.
    /// A flag set during an earlier turn therefore does not carry into this one.
    /// </summary>
    private void SwitchHitByLightningToFalseToAllCards() {
        for (int i = 0; i < levelControl.logicData.rowWidth; i++) {
            for (int j = 0; j < levelControl.logicData.columnWidth; j++) {
                levelControl.logicData.cardsDataArray[i, j].cardWasHitByLightninginThisTurn = false;

            }
        }
    }

    /// <summary>
    /// Only runs when numberOfNewCards is above 0. The character takes 2 damage when it sits in the
    /// middle between two electric cards: column 1 with columns 0 and 2 of its row electric, or row
    /// 1 with rows 0 and 2 of its column electric. The horizontal pair is checked first, and the
    /// flag blocks the vertical pair on the same turn. Example: a character at (1,1) with all four
    /// neighbours electric loses 2, not 4.
    /// </summary>
    private void ReceiveElectricDamageIfCharacterIsBetweenElectricCards() {
        if (levelControl.logicData.numberOfNewCards > 0) {
            CardData characterCardData = levelControl.logicData.characterCardData;
            int characterRow = characterCardData.row;
            int characterColumn = characterCardData.column;
            bool hitByElectricCards = false; //avoid hitting by a horisontal and a vertical pair of cards at the same time
            if (characterColumn == 1 && levelControl.logicData.cardsDataArray[characterRow, 0].thisCardIsElectric 
                && levelControl.logicData.cardsDataArray[characterRow, 2].thisCardIsElectric) {
                GetDamageFromThoseTwoCards(levelControl.logicData.cardsDataArray[characterRow, 0], levelControl.logicData.cardsDataArray[characterRow, 2]);
                hitByElectricCards = true;
            }
            if (!hitByElectricCards && characterRow == 1 && levelControl.logicData.cardsDataArray[0, characterColumn].thisCardIsElectric
                && levelControl.logicData.cardsDataArray[2, characterColumn].thisCardIsElectric) {
                GetDamageFromThoseTwoCards(levelControl.logicData.cardsDataArray[0, characterColumn], levelControl.logicData.cardsDataArray[2, characterColumn]);
            }
        }

    }

    /// <summary>
    /// Applies one electric hit to the character. A HAMMER with attack above 0 is first upgraded to
    /// HAMMER_ELECTRIC. Health then drops by 2 and is clamped at 0; the white flicker plays only if
    /// the character survives, then the health text updates and the game-over check runs. Example:
    /// health 3 becomes 1 with a flicker; health 2 becomes 0 with no flicker, and CheckIfGameIsOver
    /// sees 0.
    /// </summary>
    private void GetDamageFromThoseTwoCards(CardData cardData1, CardData cardData2) {
        if (levelControl.logicData.characterCardData.weaponSubTypeInPosession == CARDS.CardSubType.HAMMER &&
                        levelControl.logicData.characterCardData.mainWeaponAttackValue > 0) {
            levelControl.logicData.characterCardData.weaponSubTypeInPosession = CARDS.CardSubType.HAMMER_ELECTRIC;
            graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.characterCardData, new CardAnimationInstruction(
                CardGraphics.AnimationType.CHARACTER_RECIEVED_NEW_WEAPON_WITHOUT_APPEARING));
        }
        SingletonMono<Sound>.Instance.PlayElectricitySound(0f);
        levelControl.logicData.characterCardData.health -= 2;
        if (levelControl.logicData.characterCardData.health <= 0) {
            levelControl.logicData.characterCardData.health = 0;
        } else {// player should white flicker
            graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.characterCardData, new CardAnimationInstruction(
             CardGraphics.AnimationType.LIGHTNING_WHITE_FLICKER_EFFECT)); 
        }
        graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.characterCardData, new CardAnimationInstruction(
                    CardGraphics.AnimationType.HEALTH_TEXT_DECREASE));
        // The game-over check runs after the health change and before the two lightning-strike
        // animations are queued.
        levelControl.CheckIfGameIsOver();
        // Both strike animations are queued on the character card. cardData1 is the electric
        // source and cardData2 is the character, so one bolt is drawn from each card of the pair.
        CardAnimationInstruction cardAnimationInstruction1 = new CardAnimationInstruction(CardGraphics.AnimationType.LIGHNING_STRIKE);
        cardAnimationInstruction1.cardData1 = cardData1;
        cardAnimationInstruction1.cardData2 = levelControl.logicData.characterCardData;
        graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.characterCardData, cardAnimationInstruction1);

        CardAnimationInstruction cardAnimationInstruction2 = new CardAnimationInstruction(CardGraphics.AnimationType.LIGHNING_STRIKE);
        cardAnimationInstruction2.cardData1 = cardData2;
        cardAnimationInstruction2.cardData2 = levelControl.logicData.characterCardData;
        graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.characterCardData, cardAnimationInstruction2);
    }

    /// <summary>
    /// Fire-storm damage is a fixed 5, sent as a WAND_FIRE attack from a distance with no direction
    /// and the given delay. attackValue only exists to satisfy the ref parameter, and its value
    /// after the call is not read.
    /// </summary>
    private void CardTakesDamageFromFireStorm(CardData cardData, float delay) {
        int attackValue = 0;
        int fireAttackValue = 5;
        levelControl.logicCollision.CardGotAttackedFromDistance(CARDS.CardSubType.WAND_FIRE, cardData, fireAttackValue, ref attackValue,
                                    LevelControl.Direction.NULL, delay, false);
    }

    /// <summary>
    /// The timer counts down only while the character is blind and the timer is above 0. Blindness
    /// ends in the same call in which the timer reads 0, and it also ends if a blind character's
    /// timer was already 0. Example: a timer of 1 drops to 0, characterIsBlind is cleared, and the
    /// cards visited by the loops below are asked to refresh their visuals.
    /// </summary>
    private void ProcessBlindnessTimer() {
        if (levelControl.logicData.blindnessTimer > 0 && levelControl.logicData.characterIsBlind) {
            levelControl.logicData.blindnessTimer--;
        }
        if (levelControl.logicData.blindnessTimer == 0 && levelControl.logicData.characterIsBlind) {
            levelControl.logicData.characterIsBlind = false;
            for (int i = 0; i < levelControl.logicData.rowWidth; i++) {
                for (int j = 0; j < levelControl.logicData.rowWidth; j++) {
                    graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.cardsDataArray[i, j], new CardAnimationInstruction(
                        CardGraphics.AnimationType.REFRESH_VISUALS));
                }
            }
        }
    }

    /// <summary>
    /// For each EVIL_ROGUE whose card directly below is a CHARACTER card with more than 2 health,
    /// levelControl.logicData.characterCardData loses 2. The over-2 test means this attack cannot
    /// take health below 1. Example: 3 becomes 1, and at 2 nothing happens. No delay is raised
    /// here.
    /// </summary>
    private void EvilRogueAttacksHeroBelow(ref float changesAfterMovementDelay) {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;
        for (int i = 0; i < rowWidth; i++) {
            for (int j = 0; j < columnWidth; j++) {
                if (levelControl.logicData.cardsDataArray[i, j].cardSubType == CARDS.CardSubType.EVIL_ROGUE) {
                    CardData evilRogueData = levelControl.logicData.cardsDataArray[i, j];
                    // A null result means there is no card in that direction, and it is skipped.
                    // This happens at least for a rogue on a row with nothing below it.
                    CardData cardUnderneath = logicHelperMethods.GetCardInThisDirectionFromThisCard(evilRogueData, LevelControl.Direction.DOWN);
                    CardData characterCardData = levelControl.logicData.characterCardData;
                    if (cardUnderneath != null && cardUnderneath.cardType == CARDS.CardType.CHARACTER) {
                        if (cardUnderneath.health > 2) {
                            characterCardData.health -= 2;
                            if (characterCardData.health <= 0) {
                                characterCardData.health = 0;
                            }

                            // The rogue shows a downward hit, and the character gets two GOT_HIT
                            // pulses at 0.1 and 0.2 seconds, a health-text update and a
                            // sword-from-above effect.
                            graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.cardsDataArray[i, j], new CardAnimationInstruction(
                                CardGraphics.AnimationType.GOT_HIT, 0f, LevelControl.Direction.DOWN));
                            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.GOT_HIT, 0.1f));
                            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.GOT_HIT, 0.2f));
                            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE, 0.1f));
                            graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.SWORD_ATTACK_FROM_ABOVE, 0.1f));

                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scans the whole board. Each EVIL_ALCHEMIST gets one attempt to drink from a neighbour this
    /// turn.
    /// </summary>
    private void EvilAlchemistHealsHimself(ref float changesAfterMovementDelay) {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;

        for (int i = 0; i < rowWidth; i++) {
            for (int j = 0; j < columnWidth; j++) {
                if (levelControl.logicData.cardsDataArray[i, j].cardSubType == CARDS.CardSubType.EVIL_ALCHEMIST) {
                    EvilAlchemistFindsFlaskAndDrinksIt(levelControl.logicData.cardsDataArray[i, j], ref changesAfterMovementDelay);
                }
            }
        }
    }

    /// <summary>
    /// Checks neighbours clockwise starting from UP, turning with GetNewDirectionClockwise for up
    /// to four tries, and stops at the first HEALTH card or potion/poison-bottle subtype. The
    /// alchemist gains 1 health with no cap. A health card loses 3 bonus and a bottle loses 1.
    /// Example: a health card with bonus 5 drops to 2 and survives with hit and text animations;
    /// one with bonus 2 drops to -1 and is reborn via cards.ChangeCardDataOnReborn.
    /// </summary>
    private void EvilAlchemistFindsFlaskAndDrinksIt(CardData evilAlchemistData, ref float changesAfterMovementDelay) {
        LevelControl.Direction direction = LevelControl.Direction.UP;
        for (int i = 0; i < 4; i++) {
            CardData otherCard = logicHelperMethods.GetCardInThisDirectionFromThisCard(evilAlchemistData, direction);
            if (otherCard != null) {
                if (otherCard.cardType == CARDS.CardType.HEALTH || otherCard.cardSubType == CARDS.CardSubType.POISON_BOTTLE_BIG
                     || otherCard.cardSubType == CARDS.CardSubType.POISON_BOTTLE_SMALL || otherCard.cardSubType == CARDS.CardSubType.EVIL_POTION_TO_1_HP
                     || otherCard.cardSubType == CARDS.CardSubType.EVIL_POTION_TO_HALF_HP) {
                    evilAlchemistData.health += 1;
                    if (otherCard.cardType == CARDS.CardType.HEALTH) {
                        otherCard.bonus -= 3;
                    } else {
                        otherCard.bonus--;
                    }
                    if (otherCard.bonus <= 0) {
                        cards.ChangeCardDataOnReborn(otherCard);
                        graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                            CardGraphics.AnimationType.CHANGED));
                    } else {
                        graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                            CardGraphics.AnimationType.GOT_HIT));
                        graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                            CardGraphics.AnimationType.BONUS_TEXT_DECREASE));
                    }
                    graphics.ExecuteCardAnimationForThisCardData(evilAlchemistData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, 0.3f));
                    graphics.ExecuteCardAnimationForThisCardData(evilAlchemistData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.SUCKING_BLOOD, 0.3f, direction));
                    // Drinking needs at least 0.4 seconds for the 0.3 second-delayed heal and
                    // blood effects.
                    changesAfterMovementDelay = Mathf.Max(0.4f, changesAfterMovementDelay);
                    return;
                }
            }
            direction = logicHelperMethods.GetNewDirectionClockwise(direction);
        }
    }

    /// <summary>
    /// A single 50% roll per turn decides whether every skeleton archer shoots or none do. Each
    /// archer checks the character's health separately and shoots only while it is above 1, for 1
    /// damage each. Several archers can therefore bring health down to 1 but not to 0. Example:
    /// health 3 with three archers goes 3, 2, 1, and the third archer does not fire.
    /// </summary>
    private void SkeletonArcherShootsAtCharacter(ref float changesAfterMovementDelay) {
        if ((UnityEngine.Random.value < 0.5f)) { //skeleton might be lazy
            int rowWidth = levelControl.logicData.rowWidth;
            int columnWidth = levelControl.logicData.columnWidth;
            for (int i = 0; i < rowWidth; i++) {
                for (int j = 0; j < columnWidth; j++) {
                    if (levelControl.logicData.cardsDataArray[i, j].cardSubType == CARDS.CardSubType.SKELETON_ARCHER &&
                            levelControl.logicData.characterCardData.health > 1) {
                        CardData skeletonData = levelControl.logicData.cardsDataArray[i, j];
                        CardData characterCardData = levelControl.logicData.characterCardData;
                        // Both the trail and the hit animation are queued on the character card,
                        // with the archer passed as cardData1, and each uses a 0.15 second
                        // particle travel time.
                        CardAnimationInstruction instruction1 = new CardAnimationInstruction(CardGraphics.AnimationType.ARROW_TRAIL_FROM_CHARACTER_TO_TARGET, 0f);
                        instruction1.particleTravelTime = 0.15f;
                        instruction1.cardData1 = levelControl.logicData.cardsDataArray[i, j];
                        graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.characterCardData,
                            instruction1);
                        SingletonMono<Sound>.Instance.PlayArrowSwingSound(0f);

                        CardAnimationInstruction instruction2 = new CardAnimationInstruction(CardGraphics.AnimationType.ARROW_HIT, 0f);
                        instruction2.particleTravelTime = 0.15f;
                        instruction2.cardData1 = skeletonData;
                        graphics.ExecuteCardAnimationForThisCardData(characterCardData, instruction2);

                        characterCardData.health -= 1;
                        if (characterCardData.health < 0) {
                            characterCardData.health = 0;
                        }

                        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.GOT_HIT, 0.2f));
                        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE, 0.2f));
                        // The arrow, hit and text animations need at least 0.5 seconds before the
                        // board moves on.
                        changesAfterMovementDelay = Mathf.Max(0.5f, changesAfterMovementDelay);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same rules as the skeleton archer, but for EVIL_THIEF, and with its own independent 50%
    /// roll. Each thief deals 1 damage only while the character has more than 1 health, so thieves
    /// cannot reduce it below 1 either.
    /// </summary>
    private void EvilThiefShootsAtTheCharacter(ref float changesAfterMovementDelay) {
        if ((UnityEngine.Random.value < 0.5f)) {
            int rowWidth = levelControl.logicData.rowWidth;
            int columnWidth = levelControl.logicData.columnWidth;
            for (int i = 0; i < rowWidth; i++) {
                for (int j = 0; j < columnWidth; j++) {
                    if (levelControl.logicData.cardsDataArray[i, j].cardSubType == CARDS.CardSubType.EVIL_THIEF &&
                            levelControl.logicData.characterCardData.health > 1) {
                        CardData thiefData = levelControl.logicData.cardsDataArray[i, j];
                        CardData characterCardData = levelControl.logicData.characterCardData;
                        CardAnimationInstruction instruction1 = new CardAnimationInstruction(CardGraphics.AnimationType.ARROW_TRAIL_FROM_CHARACTER_TO_TARGET, 0f);
                        instruction1.particleTravelTime = 0.15f;
                        instruction1.cardData1 = levelControl.logicData.cardsDataArray[i, j];
                        graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.characterCardData,
                            instruction1);
                        SingletonMono<Sound>.Instance.PlayArrowSwingSound(0f);

                        CardAnimationInstruction instruction2 = new CardAnimationInstruction(CardGraphics.AnimationType.ARROW_HIT, 0f);
                        instruction2.particleTravelTime = 0.15f;
                        instruction2.cardData1 = thiefData;
                        graphics.ExecuteCardAnimationForThisCardData(characterCardData, instruction2);

                        characterCardData.health -= 1;
                        if (characterCardData.health < 0) {
                            characterCardData.health = 0;
                        }

                        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.GOT_HIT, 0.2f));
                        graphics.ExecuteCardAnimationForThisCardData(characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.HEALTH_TEXT_DECREASE, 0.2f));
                        changesAfterMovementDelay = Mathf.Max(0.5f, changesAfterMovementDelay);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Not random: every evil cactus on the board spikes its good neighbours for 1 damage each
    /// turn.
    /// </summary>
    private void DealSpikeDamageFromEvilCactus(ref float changesAfterMovementDelay) {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;
        for (int i = 0; i < rowWidth; i++) {
            for (int j = 0; j < columnWidth; j++) {
                if (levelControl.logicData.cardsDataArray[i, j].cardSubType == CARDS.CardSubType.EVIL_CACTUS) {
                    DealSpikeDamageFromEvilCactusToAllGoodCards(levelControl.logicData.cardsDataArray[i, j], 1, ref changesAfterMovementDelay);
                }
            }
        }
    }

    /// <summary>
    /// The board is scanned in row-major order, and a later EVIL_GRENADIER replaces an earlier one,
    /// so only the last grenadier found can act. It makes one bomb per turn only when fewer than 3
    /// bomb-subtype cards are on the board and it has created fewer than 4 bombs so far. The
    /// counter lives on that grenadier's CardData.
    /// </summary>
    private void EvilGrenadierTurnsEmptyCardsToBombs(ref float changesAfterMovementDelay) {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;
        CardData evilGrenadierCard = null;
        for (int i = 0; i < rowWidth; i++) {
            for (int j = 0; j < columnWidth; j++) {
                if (levelControl.logicData.cardsDataArray[i, j].cardSubType == CARDS.CardSubType.EVIL_GRENADIER) {
                    evilGrenadierCard = levelControl.logicData.cardsDataArray[i, j];
                }
            }
        }
        int numberOfBombs = 0;
        for (int i = 0; i < rowWidth; i++) {
            for (int j = 0; j < columnWidth; j++) {
                if (cards.BombsList.Contains(levelControl.logicData.cardsDataArray[i, j].cardSubType)) {
                    numberOfBombs += 1;
                }
            }
        }
        if (evilGrenadierCard != null && numberOfBombs < 3 && evilGrenadierCard.bombsCreatedByThisEvilGrenadier < 4) {
            // Wrap-around scan from a random start cell. Both indices are offset and reduced
            // modulo their width, so every cell is visited once. Example: rowWidth 3 with iStart 2
            // visits rows 2, 0, 1, and columns are rotated the same way inside each row. The first
            // EMPTY or COIN cell found becomes a bomb, and the method returns.
            int iStart = UnityEngine.Random.Range(0, rowWidth);
            int jStart = UnityEngine.Random.Range(0, columnWidth);
            for (int i = 0; i < rowWidth; i++) {
                for (int j = 0; j < columnWidth; j++) {
                    int indexI = i + iStart;
                    if (indexI >= rowWidth) {
                        indexI -= rowWidth;
                    }
                    int indexJ = j + jStart;
                    if (indexJ >= columnWidth) {
                        indexJ -= columnWidth;
                    }
                    if (levelControl.logicData.cardsDataArray[indexI, indexJ].cardSubType == CARDS.CardSubType.EMPTY || levelControl.logicData.cardsDataArray[indexI, indexJ].cardSubType == CARDS.CardSubType.COIN) {
                        changesAfterMovementDelay = Mathf.Max(0.3f, changesAfterMovementDelay);
                        levelControl.logicData.cardsDataArray[indexI, indexJ].cardType = CARDS.CardType.TRAP;
                        // Bomb health is the larger of 4 and half the grenadier's health,
                        // truncated. Example: a grenadier at 11 gives 5, and one at 6 gives 3,
                        // raised to 4. Bomb health later serves as both explosion values in
                        // ChangeTrapCard, and the timer of 5 counts down from the next call.
                        levelControl.logicData.cardsDataArray[indexI, indexJ].health = Mathf.Max(4, (int)(evilGrenadierCard.health / 2f));
                        levelControl.logicData.cardsDataArray[indexI, indexJ].bombTimer = 5;
                        // Each else-if draws a fresh Random.value, so the chances nest. BOMB is
                        // 0.4, BOMB_POISON is 0.6 × 0.8 = 0.48, DYNAMITE is 0.6 × 0.2 × 0.9 =
                        // 0.108, and BOMB_GOOD is the remaining 0.012.
                        if (UnityEngine.Random.value < 0.4f) {
                            levelControl.logicData.cardsDataArray[indexI, indexJ].cardSubType = CARDS.CardSubType.BOMB;
                        } else if (UnityEngine.Random.value < 0.8f) {
                            levelControl.logicData.cardsDataArray[indexI, indexJ].cardSubType = CARDS.CardSubType.BOMB_POISON;
                        } else if (UnityEngine.Random.value < 0.9f) {
                            levelControl.logicData.cardsDataArray[indexI, indexJ].cardSubType = CARDS.CardSubType.DYNAMITE;
                        } else {
                            levelControl.logicData.cardsDataArray[indexI, indexJ].cardSubType = CARDS.CardSubType.BOMB_GOOD;
                        }

                        graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.cardsDataArray[indexI, indexJ], new CardAnimationInstruction(
                            CardGraphics.AnimationType.CHANGED, 0.2f));
                        graphics.ExecuteCardAnimationForThisCardData(evilGrenadierCard, new CardAnimationInstruction(
                            CardGraphics.AnimationType.HEALING_EFFECT, 0.1f));
                        // This count enforces the 4-bomb lifetime limit checked above, and it is
                        // never reset in this class.
                        evilGrenadierCard.bombsCreatedByThisEvilGrenadier += 1;
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only vampires below maxHealth feed. Since a feed adds 1 to an integer below maxHealth, it
    /// can bring health up to maxHealth but not past it.
    /// </summary>
    private void HealEvilVampire(ref float changesAfterMovementDelay) {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;

        for (int i = 0; i < rowWidth; i++) {
            for (int j = 0; j < columnWidth; j++) {
                if (levelControl.logicData.cardsDataArray[i, j].cardSubType == CARDS.CardSubType.EVIL_VAMPIRE
                        && levelControl.logicData.cardsDataArray[i, j].health < levelControl.logicData.cardsDataArray[i, j].maxHealth) {
                    EvilVampireAttacksRandomNeighborToHeal(levelControl.logicData.cardsDataArray[i, j], ref changesAfterMovementDelay);
                }
            }
        }
    }

    /// <summary>
    /// Checks neighbours clockwise from UP and feeds on the first enemy that is not another
    /// vampire, or on the character if its health is above 1. Only one victim is taken per turn.
    /// The character therefore cannot be drained below 1. Example: an enemy neighbour with 1 health
    /// drops to 0 and is reborn as a new card with a CHANGED animation.
    /// </summary>
    private void EvilVampireAttacksRandomNeighborToHeal(CardData evilVampireCard, ref float changesAfterMovementDelay) {
        LevelControl.Direction direction = LevelControl.Direction.UP;
        for (int i = 0; i < 4; i++) {
            CardData otherCard = logicHelperMethods.GetCardInThisDirectionFromThisCard(evilVampireCard, direction);
            if (otherCard != null) {
                if ((otherCard.cardType == CARDS.CardType.ENEMY && otherCard.cardSubType != CARDS.CardSubType.EVIL_VAMPIRE) //other evil  vampires are immune
                    || (otherCard.cardType == CARDS.CardType.CHARACTER && otherCard.health > 1)) {
                    evilVampireCard.health += 1;
                    graphics.ExecuteCardAnimationForThisCardData(evilVampireCard, new CardAnimationInstruction(
                            CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, 0.3f));
                    graphics.ExecuteCardAnimationForThisCardData(evilVampireCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.SUCKING_BLOOD, 0.3f, direction));
                    // Mathf.Min keeps the victim from going negative. An enemy already at 0 loses
                    // nothing but still counts as 0, so it is reborn in the branch below.
                    otherCard.health -= Mathf.Min(1, otherCard.health);
                    graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.GOT_HIT));
                    graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.HEALTH_TEXT_DECREASE));
                    if (otherCard.health == 0 && otherCard.cardType == CARDS.CardType.ENEMY) {
                        cards.ChangeCardDataOnReborn(otherCard);
                        graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.CHANGED));
                    }
                    changesAfterMovementDelay = Mathf.Max(0.45f, changesAfterMovementDelay);
                    return;
                }
            }
            direction = logicHelperMethods.GetNewDirectionClockwise(direction);
        }
    }

    /// <summary>
    /// Only the first vampire in row-major order teleports, because the method returns after one
    /// swap. The target cell is random. If it is the vampire's own cell or the character's cell,
    /// the row or the column is stepped by 1 with wrap-around, each with 50% chance. Example: a
    /// vampire at (1,2) with rowWidth 3 that rolls (1,2) moves to (2,2) or to (1,0).
    /// </summary>
    private void TeleportEvilVampireToARandomCard(ref float changesAfterMovementDelay) {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;

        for (int i = 0; i < rowWidth; i++) {
            for (int j = 0; j < columnWidth; j++) {
                if (levelControl.logicData.cardsDataArray[i, j].cardSubType == CARDS.CardSubType.EVIL_VAMPIRE) {
                    Debug.Log("evil vampire detected");
                    int otherRow = UnityEngine.Random.Range(0, rowWidth);
                    int otherColumn = UnityEngine.Random.Range(0, columnWidth);
                    if (i == otherRow && j == otherColumn) {//force to swap with another card
                        if (UnityEngine.Random.value < 0.5f) {
                            otherRow += 1;
                            otherRow %= rowWidth;
                        } else {
                            otherColumn += 1;
                            otherColumn %= columnWidth;
                        }
                    }
                    if (otherRow == levelControl.logicData.characterCardData.row && otherColumn == levelControl.logicData.characterCardData.column) {//force to swap with another card
                        if (UnityEngine.Random.value < 0.5f) {
                            otherRow += 1;
                            otherRow %= rowWidth;
                        } else {
                            otherColumn += 1;
                            otherColumn %= columnWidth;
                        }
                    }
                    logicHelperMethods.SwapTwoCards(levelControl.logicData.cardsDataArray[i, j], levelControl.logicData.cardsDataArray[otherRow, otherColumn], 0.3f);
                    // The swap animation needs the longest wait of any step here, a full second.
                    changesAfterMovementDelay = Mathf.Max(1f, changesAfterMovementDelay);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Picks one random room type, then rebuilds every non-character cell from that room's tables.
    /// The room gives a card type, the type gives a subtype, and the subtype gives a base level,
    /// which is passed through RandomiseInt with 0.25f. The character then plays a portal texture
    /// and, 0.3 seconds later, a message that uses the room's translation code.
    /// </summary>
    private void ChangeRoom() {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;
        LogicNewRoom.Rooms room = logicNewRoom.GetRandomRoom();
        for (int i = 0; i < rowWidth; i++) {
            for (int j = 0; j < columnWidth; j++) {
                if (levelControl.logicData.cardsDataArray[i, j].cardType != CARDS.CardType.CHARACTER) {
                    CARDS.CardType randomCardType = logicNewRoom.GetRoomRandomCardType(room);
                    CARDS.CardSubType randomCardSubType = logicNewRoom.GetRoomRandomCardSubTypeBasedOnType(room, randomCardType);
                    int cardLevel = logicNewRoom.GetCardLevelBasedOnSubtype(randomCardSubType);
                    cardLevel = logicHelperMethods.RandomiseInt(cardLevel, 0.25f);
                    levelControl.logicNewCard.ChangeCardAtThisLocation(i, j, randomCardType, randomCardSubType, cardLevel, true);
                }
            }
        }
        graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.characterCardData, new CardAnimationInstruction(CardGraphics.AnimationType.PORTAL_BLACK_TEXTURE));
        int textCode = logicNewRoom.GetRoomTranslationCode(room);
        CardAnimationInstruction instruction = new CardAnimationInstruction(CardGraphics.AnimationType.SHOW_PORTAL_MESSAGE, 0.3f);
        instruction.textCode = textCode;
        graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.characterCardData, instruction);
        // Visuals are refreshed in a second pass, so they run only after every cell's data has
        // been replaced.
        for (int i = 0; i < rowWidth; i++) {
            for (int j = 0; j < columnWidth; j++) {
                if (levelControl.logicData.cardsDataArray[i, j].cardType != CARDS.CardType.CHARACTER) {
                    graphics.ExecuteCardAnimationForThisCardData(levelControl.logicData.cardsDataArray[i, j], new CardAnimationInstruction(
                        CardGraphics.AnimationType.REFRESH_VISUALS, 0.2f));
                }
            }
        }
    }


    /// <summary>
    /// Adds one step of age to every card, the character included. The age-gated checks in the
    /// entry method and in the goblin handler read this counter.
    /// </summary>
    private void IncreaseAllCardsAge() {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;
        for (int i = 0; i < rowWidth; i++) {
            for (int j = 0; j < columnWidth; j++) {
                levelControl.logicData.cardsDataArray[i, j].thisCardAgeInSteps++;
            }
        }
    }

    /// <summary>
    /// Character effects run in a fixed order: held bomb weapon, burning, invincibility, cactus
    /// form, poison, then healing. Each timed effect skips the step it was applied on, using its
    /// own "on this step" flag, and then ticks once per call.
    /// </summary>
    private void ChangeCharacterCard(CardData cardData, ref float changesAfterMovementDelay) {
        //bomb stuff with old weapon first
        if (cards.grenadierExplodingWeaponList.Contains(cardData.weaponSubTypeInPosession)) { //special weapons with updateable timer
            cardData.bombTimer--;
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
            CardGraphics.AnimationType.REFRESH_OR_HIDE_BOMB_DOT_TIMER));
        }
        // When the held bomb's timer reaches 0 and the weapon still has attack, it explodes on the
        // character's own card. The explosion uses the matching board-bomb subtype and passes the
        // attack value as both numbers. The weapon is then cleared so it cannot go off twice.
        // Example: a BOMB_POISON_WEAPON with attack 6 calls ExplodeCard(card, BOMB_POISON, 6, 6,
        // 0.05).
        if (cards.grenadierExplodingWeaponList.Contains(cardData.weaponSubTypeInPosession) && cardData.bombTimer == 0 
            && cardData.mainWeaponAttackValue > 0) { //special weapons with updateable timer
            int attackValue = cardData.mainWeaponAttackValue;

            // BOMB is the fallback if the held subtype matches none of the four cases.
            CARDS.CardSubType bombSubType = CARDS.CardSubType.BOMB;
            switch (cardData.weaponSubTypeInPosession) {
                case CARDS.CardSubType.BOMB_WEAPON:
                    bombSubType = CARDS.CardSubType.BOMB;
                    break;
                case CARDS.CardSubType.BOMB_POISON_WEAPON:
                    bombSubType = CARDS.CardSubType.BOMB_POISON;
                    break;
                case CARDS.CardSubType.DYNAMITE_WEAPON:
                    bombSubType = CARDS.CardSubType.DYNAMITE;
                    break;
                case CARDS.CardSubType.BOMB_GOOD_WEAPON:
                    bombSubType = CARDS.CardSubType.BOMB_GOOD;
                    break;
            }
            levelControl.logicCollision.ExplodeCard(cardData, bombSubType, attackValue, attackValue, 0.05f); //explode bomb in use!!

            cardData.mainWeaponAttackValue = 0;
            cardData.weaponSubTypeInPosession = CARDS.CardSubType.NULL; //can't be used twice
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.ATTACK_TEXT_DECREASE));
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(CardGraphics.AnimationType.CHARACTER_USED_WEAPON_AND_IT_BROKE));
        }


        // Only CHARACTER_GRENADIER keeps burning; any other character has the effect removed at
        // once. For the grenadier, each later turn with timer above 0 costs 1 health but never
        // takes it below 1, and the effect ends instead at 1 health or when the timer reaches 0.
        // Example: health 5 with timer 2 goes to 4, then to 3, and the effect clears on the third
        // turn.
        if (cardData.currentEffect == CardData.CardCurrentEffect.BURNING) {
            if (cardData.cardSubType == CARDS.CardSubType.CHARACTER_GRENADIER) {
                if (!cardData.startedBurningOnThisStep) {
                    if (cardData.burningTimer > 0) {
                        cardData.burningTimer -= 1;
                        if (cardData.health > 1) {
                            cardData.health--;
                            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                            CardGraphics.AnimationType.HEALTH_TEXT_DECREASE));
                            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                            CardGraphics.AnimationType.FIRE_HIT));
                        } else {
                            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                            CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                            cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                        }
                    } else {
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                            CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                        cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                    }
                } else {
                    cardData.startedBurningOnThisStep = false;
                }
            } else {
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                cardData.currentEffect = CardData.CardCurrentEffect.NULL;
            }

        }
        // After the start step, the timer drops by one each turn and the effect ends once it
        // reaches 0 or less, with the timer clamped to 0. Example: a timer of 3 set this step is
        // skipped now, reads 2, 1 and 0 over the next three turns, and invincibility ends on the
        // third.
        if (cardData.currentEffect == CardData.CardCurrentEffect.INVINCIBLE) {
            if (!cardData.becameInvincibleOnThisStep) {
                cardData.invincibleTimer--;
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                CardGraphics.AnimationType.REFRESH_OR_HIDE_BOMB_DOT_TIMER));  //use the same method as for bomb dot timer

                if (cardData.invincibleTimer <= 0) {
                    cardData.invincibleTimer = 0;
                    cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                    CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                }
            } else {
                cardData.becameInvincibleOnThisStep = false;
            }
        }
        // While alive, the cactus character redraws its sprite each turn. It spikes every adjacent
        // enemy for 1 when its health is at or below half the character's maxHealth, truncated,
        // plus 1. Example: maxHealth 10 gives a threshold of 6, so health 6 spikes and health 7
        // does not.
        if (cardData.cardSubType == CARDS.CardSubType.CHARACTER_CACTUS) {
            if (cardData.health > 0) {
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                    CardGraphics.AnimationType.REDRAW_CHARACTER_CACTUS_SPRITE));
                if (cardData.health <= (int)(levelControl.logicData.characterCardData.maxHealth / 2f) + 1) {
                    DealSpikeDamageToAllSurroundingEnemies(cardData, 1);
                }
            }
        }
        if (cardData.currentEffect == CardData.CardCurrentEffect.POISONED) {
            if (cardData.cardSubType == CARDS.CardSubType.CHARACTER_ROGUE
                    || cardData.cardSubType == CARDS.CardSubType.CHARACTER_ALCHEMIST) { //these characters are immune to poison
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                    CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                cardData.currentEffect = CardData.CardCurrentEffect.NULL;
            }
            // Poison skips the step it was applied. After that, each turn with timer above 0 costs
            // 1 health but never takes it below 1; at 1 health, or when the timer is 0, the effect
            // is switched off. Example: health 2 with timer 3 drops to 1, and on the next turn the
            // effect ends with health still at 1.
            if (!cardData.wasPoisonedOnThisStep) {
                if (cardData.poisonTimer > 0) {
                    cardData.poisonTimer -= 1;
                    Debug.Log("changing poisoned character health");
                    if (cardData.health > 1) {
                        cardData.health--;
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.HEALTH_TEXT_DECREASE));
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.POISON_HIT));
                    } else {
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                        cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                    }
                } else {
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                            CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                    cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                }
            } else {
                cardData.wasPoisonedOnThisStep = false;
            }
        }

        // Healing over time skips its start step. After that, each turn with timer above 0 uses up
        // one tick whether or not health rises, and it adds 1 only when the character is alive and
        // below maxHealth. A timer of 0 ends the effect.
        if (cardData.currentEffect == CardData.CardCurrentEffect.HEALING) {
            if (!cardData.startedHealingOverTimeOnThisStep) {
                if (cardData.healingTimer > 0) {
                    cardData.healingTimer -= 1;
                    if (cardData.health < cardData.maxHealth && cardData.health > 0) { //must be alive
                        cardData.health++;
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.HEALTH_TEXT_INCREASE));
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.HEALING_EFFECT));
                    }
                } else {
                    cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                }
            } else {
                cardData.startedHealingOverTimeOnThisStep = false;
            }
        }
    }

    /// <summary>
    /// Hits every adjacent enemy rather than just the first, checking all four directions clockwise
    /// from UP. Damage is capped at the victim's health, and a victim left at 0 is reborn. Each
    /// clash is reported to achievements, and the thorn sound plays once if anything was hit.
    /// </summary>
    private void DealSpikeDamageToAllSurroundingEnemies(CardData characterCard, int damage) {
        LevelControl.Direction direction = LevelControl.Direction.UP;
        bool didDamageSomeone = false;
        for (int i = 0; i < 4; i++) {
            CardData otherCard = logicHelperMethods.GetCardInThisDirectionFromThisCard(characterCard, direction);
            if (otherCard != null && otherCard.cardType == CARDS.CardType.ENEMY) {
                // The one exemption is a hidden SPIDER while the character holds a weapon with
                // attack above 0 and a non-NULL weapon subtype.
                if (!(otherCard.cardSubType == CARDS.CardSubType.SPIDER && otherCard.spiderIsHidden &&
                    characterCard.mainWeaponAttackValue > 0 && characterCard.weaponSubTypeInPosession != CARDS.CardSubType.NULL)) {
                    levelControl.achievements.ClashWithMonster(otherCard.cardSubType);
                    didDamageSomeone = true;
                    otherCard.health -= Mathf.Min(damage, otherCard.health);
                    graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.HEALTH_TEXT_DECREASE));
                    graphics.ExecuteCardAnimationForThisCardData(characterCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.CACTUS_SPIKE, 0f, direction));
                    if (otherCard.health == 0) {
                        cards.ChangeCardDataOnReborn(otherCard);
                        graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.CHANGED));
                    } else {
                        graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.GOT_HIT, 0f, direction));
                    }
                }
            }
            direction = logicHelperMethods.GetNewDirectionClockwise(direction);
        }
        if (didDamageSomeone) {
            SingletonMono<Sound>.Instance.PlayCactusThornSound(0f);
        }
    }

    /// <summary>
    /// Hits every adjacent HEALTH, CHARACTER or WEAPON card. A character is damaged only when its
    /// health is above 1. CHARACTER_CACTUS takes no damage but still shows the health-text
    /// animation. Health and weapon cards lose bonus instead, capped at their bonus. Example: a
    /// weapon with bonus 1 drops to 0 and is reborn, and its GOT_HIT is skipped.
    /// </summary>
    private void DealSpikeDamageFromEvilCactusToAllGoodCards(CardData evilCharacterCard, int damage, ref float changesAfterMovementDelay) { //origination card needed just for animation
        LevelControl.Direction direction = LevelControl.Direction.UP;
        bool didDamageSomeone = false;
        // The direction step sits in the for-iterator so that the continue below still turns to
        // the next direction.
        for (int i = 0; i < 4; direction = logicHelperMethods.GetNewDirectionClockwise(direction), i++) {
            CardData otherCard = logicHelperMethods.GetCardInThisDirectionFromThisCard(evilCharacterCard, direction);
            if (otherCard != null) {
                if (otherCard.cardType == CARDS.CardType.HEALTH || otherCard.cardType == CARDS.CardType.CHARACTER
                     || otherCard.cardType == CARDS.CardType.WEAPON) {
                    changesAfterMovementDelay = Mathf.Max(0.3f, changesAfterMovementDelay);
                    didDamageSomeone = true;
                    if (otherCard.cardType == CARDS.CardType.CHARACTER && otherCard.health > 1) {
                        if (otherCard.cardSubType != CARDS.CardSubType.CHARACTER_CACTUS) {
                            otherCard.health -= Mathf.Min(damage, otherCard.health);
                            if (otherCard.health < 0) {
                                otherCard.health = 0; ;
                            }
                        }
                        graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                            CardGraphics.AnimationType.HEALTH_TEXT_DECREASE));
                    }
                    if (otherCard.cardType == CARDS.CardType.HEALTH || otherCard.cardType == CARDS.CardType.WEAPON) {
                        otherCard.bonus -= Mathf.Min(damage, otherCard.bonus);
                        graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                            CardGraphics.AnimationType.BONUS_TEXT_DECREASE));
                    }
                    graphics.ExecuteCardAnimationForThisCardData(evilCharacterCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.CACTUS_SPIKE, 0f, direction));
                    if (otherCard.cardType == CARDS.CardType.HEALTH || otherCard.cardType == CARDS.CardType.WEAPON) {
                        if (otherCard.bonus == 0) {
                            cards.ChangeCardDataOnReborn(otherCard);
                            graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                            CardGraphics.AnimationType.CHANGED));
                            continue;
                        }
                    }
                    if (otherCard.cardType == CARDS.CardType.CHARACTER && otherCard.bonus == 0) {
                        graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.GOT_HIT, 0f, direction));
                    } else {
                        graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.GOT_HIT, 0f, direction));
                    }
                }
            }
        }
        if (didDamageSomeone) {
            SingletonMono<Sound>.Instance.PlayCactusThornSound(0f);
        }
    }

    /// <summary>
    /// A chain of independent subtype checks: poison immunity, sprite and eye updates, totem,
    /// jellyfish, exploding zombie, then the poison, burning and healing timers, and finally
    /// spider, goblin, healer mage and necromancer. One card can match several of these checks in a
    /// single call.
    /// </summary>
    private void ChangeEnemyCard(CardData cardData, ref float changesAfterMovementDelay) {
        // Poison is cleared here, before the poison timer block further down, so OCTOSPHERE and
        // EVIL_ALCHEMIST never take poison ticks.
        if (cardData.cardSubType == CARDS.CardSubType.OCTOSPHERE || cardData.cardSubType == CARDS.CardSubType.EVIL_ALCHEMIST) {
            if (cardData.currentEffect == CardData.CardCurrentEffect.POISONED) { //these enemies are immune to poison
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                    CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                cardData.currentEffect = CardData.CardCurrentEffect.NULL;
            }
        }
        if (cardData.cardSubType == CARDS.CardSubType.GHOST || cardData.cardSubType == CARDS.CardSubType.GHOST_OLD) {
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
            CardGraphics.AnimationType.CHANGE_GHOST_SPRITE));
        }
        if (cardData.cardSubType == CARDS.CardSubType.CTHULHU) {
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
            CardGraphics.AnimationType.MOVE_CTHULHU_EYE));
        }
        // The totem heals by exactly the amount the character's health rose between the last two
        // snapshots. It does so only if health rose, a previous snapshot exists (non-zero), and
        // the totem is below 4 × cardLevel. The heal is not capped at that limit. Example:
        // cardLevel 3 gives a limit of 12, so a totem at 10 whose character went from 5 to 9 ends
        // at 14.
        if (cardData.cardSubType == CARDS.CardSubType.WOODEN_TOTEM) {
            int characterHealthChange = characterHealthOnThisTurn - characterHealthOnThePreviousTurn;
            if (characterHealthChange > 0 && characterHealthOnThePreviousTurn != 0 && cardData.health < cardData.cardLevel * 4) {
                cardData.health += characterHealthChange;
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                CardGraphics.AnimationType.HEALING_EFFECT));
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                CardGraphics.AnimationType.HEALTH_TEXT_INCREASE));
            }
        }
        if (cardData.cardSubType == CARDS.CardSubType.JELLYFISH_WATER) {
            StartJellyFishWaterExtinguishingFire(cardData);
        }
        // The exploding zombie gains 1 health each turn below 20. At 20 or more it explodes as a
        // BOMB, with its health as the first value and 5 as the second.
        if (cardData.cardSubType == CARDS.CardSubType.ZOMBIE_EXPLODING) {
            if (cardData.health < 20) {
                cardData.health++;
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                CardGraphics.AnimationType.HEALTH_TEXT_INCREASE));
            } else { //explode if over 20
                levelControl.logicCollision.ExplodeCard(cardData, CARDS.CardSubType.BOMB, cardData.health, 5, 0.05f);
            }
        }
        if (cardData.cardSubType == CARDS.CardSubType.EYE_BIG) {
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
            CardGraphics.AnimationType.MOVE_BIG_EYES));
        }
        // Enemy poison follows the same rules as the character's: it skips the start step, costs 1
        // health per turn but never below 1, and ends at 1 health or when the timer reaches 0.
        if (cardData.currentEffect == CardData.CardCurrentEffect.POISONED) {
            if (!cardData.wasPoisonedOnThisStep) {
                if (cardData.poisonTimer > 0) {
                    cardData.poisonTimer -= 1;
                    if (cardData.health > 1) {
                        cardData.health--;
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.HEALTH_TEXT_DECREASE));
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.POISON_HIT));
                    } else {
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                        cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                    }
                } else {
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                    cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                }
            } else {
                cardData.wasPoisonedOnThisStep = false;
            }
        }

        // Every enemy burns with the same rules as poison, using its own start-step flag and
        // burningTimer.
        if (cardData.currentEffect == CardData.CardCurrentEffect.BURNING) {
            if (!cardData.startedBurningOnThisStep) {
                if (cardData.burningTimer > 0) {
                    cardData.burningTimer -= 1;
                    if (cardData.health > 1) {
                        cardData.health--;
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.HEALTH_TEXT_DECREASE));
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.FIRE_HIT));
                    } else {
                        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                        cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                    }
                } else {
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
                    cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                }
            } else {
                cardData.startedBurningOnThisStep = false;
            }
        }
        // Unlike the character's version, enemy healing has no start-step skip and no alive check.
        // The timer counts down every turn, and health rises only while it is below maxHealth.
        if (cardData.currentEffect == CardData.CardCurrentEffect.HEALING) {
            if (cardData.healingTimer > 0) {
                cardData.healingTimer -= 1;
                if (cardData.health < cardData.maxHealth) {
                    cardData.health++;
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                    CardGraphics.AnimationType.HEALTH_TEXT_INCREASE));
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                    CardGraphics.AnimationType.HEALING_EFFECT));
                }
            } else {
                cardData.currentEffect = CardData.CardCurrentEffect.NULL;
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS));
            }
        }
        // The spider hides while CharacterHasWeapon is true and shows itself otherwise. Animations
        // are queued only when the hidden state actually changes.
        if (cardData.cardSubType == CARDS.CardSubType.SPIDER) {
            if (CharacterHasWeapon()) {
                if (!cardData.spiderIsHidden) {
                    cardData.spiderIsHidden = true;
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.SPIDER_HIDE));
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.HIDE_HEALTH));
                }
            } else {
                if (cardData.spiderIsHidden) {
                    cardData.spiderIsHidden = false;
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.SPIDER_SHOW));
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.SHOW_HEALTH));
                }
            }

        }
        if (cardData.cardSubType == CARDS.CardSubType.GOBLIN) {
            GoblinTriesToStealFromNeighbouringCard(cardData, ref changesAfterMovementDelay);
        }
        if (cardData.cardSubType == CARDS.CardSubType.MAGE_HEALING_OTHERS) {
            HealRandomNeighbourEnemy(cardData);
        }
        if (cardData.cardSubType == CARDS.CardSubType.NECROMANCER) {
            HealRandomSkeleton(cardData);
        }
    }

    /// <summary>
    /// Range(1, 4) yields 1 to 3, so the search starts at RIGHT, DOWN or LEFT and wraps through all
    /// four directions. Example: a start of 2 checks DOWN, LEFT, UP, RIGHT. Only the first burning
    /// enemy neighbour is put out each turn.
    /// </summary>
    private void StartJellyFishWaterExtinguishingFire(CardData cardData) {
        int iStart = UnityEngine.Random.Range(1, 4);
        LevelControl.Direction[] directions = new LevelControl.Direction[] { LevelControl.Direction.UP, LevelControl.Direction.RIGHT,
            LevelControl.Direction.DOWN, LevelControl.Direction.LEFT};
        for (int i = 0; i < 4; i++) {
            int indexI = i + iStart;
            if (indexI > 3) {
                indexI -= 4;
            }
            CardData otherCard = logicHelperMethods.GetCardInThisDirectionFromThisCard(cardData, directions[indexI]);
            if (otherCard != null && otherCard.cardType == CARDS.CardType.ENEMY && otherCard.currentEffect == CardData.CardCurrentEffect.BURNING) {
                otherCard.currentEffect = CardData.CardCurrentEffect.NULL;
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.WATER_SHOOTING_EFFECT, 0.01f, directions[indexI])); 
                graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.WATER_FIRE_OFF, 0.1f));
                graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.TURN_OFF_ALL_CONSTANT_EFFECTS, 0.4f));
                return;
            }
        }
    }

    /// <summary>
    /// Uses the same randomised direction rotation as the jellyfish. Only the first enemy neighbour
    /// that is not a SPIDER gains 1 health, with no maxHealth cap.
    /// </summary>
    private void HealRandomNeighbourEnemy(CardData cardData) {
        int iStart = UnityEngine.Random.Range(1, 4);
        LevelControl.Direction[] directions = new LevelControl.Direction[] { LevelControl.Direction.UP, LevelControl.Direction.RIGHT,
            LevelControl.Direction.DOWN, LevelControl.Direction.LEFT};
        for (int i = 0; i < 4; i++) {
            int indexI = i + iStart;
            if (indexI > 3) {
                indexI -= 4;
            }
            CardData otherCard = logicHelperMethods.GetCardInThisDirectionFromThisCard(cardData, directions[indexI]);
            if (otherCard != null && otherCard.cardType == CARDS.CardType.ENEMY && otherCard.cardSubType != CARDS.CardSubType.SPIDER) {
                otherCard.health += 1;
                graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, 0.8f)); //wait for the magic beam to reach it
                graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.HEALING_EFFECT, 0.8f));
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.HEALING_SHOOTING_EFFECT, 0.1f, directions[indexI]));
                return;
            }
        }
    }

    /// <summary>
    /// The necromancer heals one random skeleton anywhere on the board, not just a neighbour, by 1.
    /// If no skeleton qualifies, nothing happens.
    /// </summary>
    private void HealRandomSkeleton(CardData cardData) { //necromancer
        CardData skeletonCardData = GetRandomSkeletonWithNonZeroHealth();
        if (skeletonCardData != null) {
            skeletonCardData.health += 1;
            graphics.ExecuteCardAnimationForThisCardData(skeletonCardData, new CardAnimationInstruction(
                    CardGraphics.AnimationType.HEALTH_TEXT_INCREASE, 0.3f));
            graphics.ExecuteCardAnimationForThisCardData(skeletonCardData, new CardAnimationInstruction(
            CardGraphics.AnimationType.HEALING_EFFECT, 0.3f));
            graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                    CardGraphics.AnimationType.HEALING_EFFECT, 0.2f));
            return;
        }
    }

    /// <summary>
    /// Wrap-around scan that starts from a random cell and returns the first skeleton subtype from
    /// cards.listOfSkeletons with health from 1 to 19. It returns null when none qualifies.
    /// Example: rowWidth 3 with iStart 1 runs i over 1, 2, 3, and index 3 wraps to row 0.
    /// </summary>
    private CardData GetRandomSkeletonWithNonZeroHealth() {
        int rowWidth = levelControl.logicData.rowWidth;
        int columnWidth = levelControl.logicData.columnWidth;
        int iStart = UnityEngine.Random.Range(0, rowWidth);
        int jStart = UnityEngine.Random.Range(0, columnWidth);
        for (int i = iStart; i < rowWidth + iStart; i++) {
            for (int j = jStart; j < columnWidth + jStart; j++) {
                int indexI = i;
                int indexJ = j;
                if (indexI >= rowWidth) {
                    indexI -= rowWidth;
                }
                if (indexJ >= columnWidth) {
                    indexJ -= columnWidth;
                }
                if (cards.listOfSkeletons.Contains(levelControl.logicData.cardsDataArray[indexI, indexJ].cardSubType) &&
                        levelControl.logicData.cardsDataArray[indexI, indexJ].health > 0 && levelControl.logicData.cardsDataArray[indexI, indexJ].health < 20) {
                    return levelControl.logicData.cardsDataArray[indexI, indexJ];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// A living goblin robs the first COIN neighbour it finds, with directions rotated as for the
    /// jellyfish. Once the goblin or any neighbour checked so far is 0 steps old, animations are
    /// offset by 0.3 seconds, and the offset stays for later directions. Stolen gold and the
    /// robbery count accumulate on the goblin's CardData.
    /// </summary>
    private void GoblinTriesToStealFromNeighbouringCard(CardData cardData, ref float changesAfterMovementDelay) {
        float delay = 0f;
        if (cardData.thisCardAgeInSteps == 0) {
            delay = 0.3f;
        }
        if (cardData.health <= 0) { //goblin cannot rob when dying
            return;
        }
        int iStart = UnityEngine.Random.Range(1, 4);
        LevelControl.Direction[] directions = new LevelControl.Direction[] { LevelControl.Direction.UP, LevelControl.Direction.RIGHT,
            LevelControl.Direction.DOWN, LevelControl.Direction.LEFT};
        for (int i = 0; i < 4; i++) {
            int indexI = i + iStart;
            if (indexI > 3) {
                indexI -= 4;
            }
            CardData otherCard = logicHelperMethods.GetCardInThisDirectionFromThisCard(cardData, directions[indexI]);
            if (otherCard != null) {
                if (otherCard.thisCardAgeInSteps == 0) {
                    delay = 0.3f; //stealing card comes before the other card is attacked by goblin
                }
                if (otherCard.cardType == CARDS.CardType.COIN) {
                    if (changesAfterMovementDelay < 0.3f) {
                        changesAfterMovementDelay = 0.3f;
                    }
                    // Range(1, 4) returns 1 to 3, capped at the coin's bonus. Example: a coin with
                    // bonus 2 and a roll of 3 loses 2, reaches 0, and becomes an empty RARE_BONUS
                    // card.
                    int valueToSteal = Mathf.Min(UnityEngine.Random.Range(1, 4), otherCard.bonus);
                    otherCard.bonus -= valueToSteal;
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.STEALING_GOLD, delay, directions[indexI]));
                    graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.RECIEVED_DAMAGE_AND_LIVED, delay));
                    graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.BONUS_TEXT_DECREASE, delay));
                    graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.SHOW_PROPER_SPRITE, delay + 0.1f));
                    if (otherCard.bonus <= 0) {
                        otherCard.cardType = CARDS.CardType.RARE_BONUS;
                        otherCard.cardSubType = CARDS.CardSubType.EMPTY;
                        graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.CHANGED, delay + 0.2f));
                        graphics.ExecuteCardAnimationForThisCardData(otherCard, new CardAnimationInstruction(
                        CardGraphics.AnimationType.SHOW_PROPER_SPRITE, delay + 0.3f));
                    }
                    cardData.goblinsGold += valueToSteal;
                    cardData.goblinNumberOfSuccessfulRoberies++;
                    graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                        CardGraphics.AnimationType.REDRAW_GOBLIN_SPRITE, delay + 0.35f));
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Only the attack value is tested; the held weapon subtype is ignored.
    /// </summary>
    private bool CharacterHasWeapon() {
        if (levelControl.logicData.characterCardData.mainWeaponAttackValue > 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rotating traps turn 90 degrees and return at once, so they skip the bomb and spike handling
    /// below. A bomb whose timer, already decremented earlier in this call, is 0 explodes using its
    /// own subtype, with its health as both values. The delay is lifted to at least 0.5 seconds.
    /// </summary>
    private void ChangeTrapCard(CardData cardData, ref float changesAfterMovementDelay) {
        if (cards.listOfAllRotatingTraps.Contains(cardData.cardSubType)) {
            RotateTrapAndAddRotationAnimation(cardData);
            return;
        }
        if (cards.BombsList.Contains(cardData.cardSubType)) {//if bomb is about to explode
            if (cardData.bombTimer == 0) {
                if (0.5f > changesAfterMovementDelay) { //explosion      
                    changesAfterMovementDelay = 0.5f;
                }
                levelControl.logicCollision.ExplodeCard(cardData, cardData.cardSubType, cardData.health, cardData.health, 0.05f);
            }
        }

        // Each of these five subtypes flips trapSpikesAreActive on every turn, so their spikes or
        // fire are active on alternate turns, then redraws.
        switch (cardData.cardSubType) {
            case CARDS.CardSubType.FOLDING_SPIKES:
                if (cardData.trapSpikesAreActive) {
                    cardData.trapSpikesAreActive = false;
                } else {
                    cardData.trapSpikesAreActive = true;
                }
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                    CardGraphics.AnimationType.SHOW_CORRECT_TRAP_SPIKES_OR_FIRE));
                break;
            case CARDS.CardSubType.FOLDING_SPIKES_POISONED:
                if (cardData.trapSpikesAreActive) {
                    cardData.trapSpikesAreActive = false;
                } else {
                    cardData.trapSpikesAreActive = true;
                }
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                    CardGraphics.AnimationType.SHOW_CORRECT_TRAP_SPIKES_OR_FIRE));
                break;
            case CARDS.CardSubType.FOLDING_SPIKES_POISONED_PURPLE:
                if (cardData.trapSpikesAreActive) {
                    cardData.trapSpikesAreActive = false;
                } else {
                    cardData.trapSpikesAreActive = true;
                }
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                    CardGraphics.AnimationType.SHOW_CORRECT_TRAP_SPIKES_OR_FIRE));
                break;
            case CARDS.CardSubType.FOLDING_SPIKES_ELECTRIC:
                if (cardData.trapSpikesAreActive) {
                    cardData.trapSpikesAreActive = false;
                } else {
                    cardData.trapSpikesAreActive = true;
                }
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                    CardGraphics.AnimationType.SHOW_CORRECT_TRAP_SPIKES_OR_FIRE));
                break;
            case CARDS.CardSubType.FIRE_TRAP:
                if (cardData.trapSpikesAreActive) {
                    cardData.trapSpikesAreActive = false;
                } else {
                    cardData.trapSpikesAreActive = true;
                }
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                    CardGraphics.AnimationType.SHOW_CORRECT_TRAP_SPIKES_OR_FIRE));
                break;
        }
    }

    /// <summary>
    /// A rechargeable health card gains 1 bonus per turn while half its bonus is below the
    /// character's maxHealth, which stops growth at 2 × maxHealth. Example: with maxHealth 10, a
    /// bonus of 19 rises to 20 because 9.5 is below 10, and then stops.
    /// </summary>
    private void ChangeHealthCard(CardData cardData, ref float changesAfterMovementDelay) {
        if (cardData.cardSubType == CARDS.CardSubType.HEALTH_RECHARGABLE) {
            if (cardData.bonus / 2.0f < levelControl.logicData.characterCardData.maxHealth) {
                cardData.bonus++;
                graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
                    CardGraphics.AnimationType.BONUS_TEXT_INCREASE));
            }
        }
    }

    /// <summary>
    /// The rotation animation is queued first, then the data changes. Stored degrees cycle 0, -90,
    /// -180, -270 and back to 0, and any other value is left as it is. Each trap direction is
    /// turned one step clockwise: UP to RIGHT, RIGHT to DOWN, DOWN to LEFT, LEFT to UP.
    /// </summary>
    private void RotateTrapAndAddRotationAnimation(CardData cardData) {

        graphics.ExecuteCardAnimationForThisCardData(cardData, new CardAnimationInstruction(
            CardGraphics.AnimationType.IMAGE_ROTATED_90_DEGREES));
        if (cardData.cardRotationInDegrees == 0) {
            cardData.cardRotationInDegrees = -90;
        } else if (cardData.cardRotationInDegrees == -90) {
            cardData.cardRotationInDegrees = -180;
        } else if (cardData.cardRotationInDegrees == -180) {
            cardData.cardRotationInDegrees = -270;
        } else if (cardData.cardRotationInDegrees == -270) {
            cardData.cardRotationInDegrees = 0;
        }

        // Entries are counted first and then reassigned by index, because a foreach iteration
        // variable cannot be assigned.
        int numberOfDirections = 0;
        foreach (LevelControl.Direction d in cardData.trapDirectionsList) {
            numberOfDirections += 1;
        }
        for (int i = 0; i < numberOfDirections; i++) {
            LevelControl.Direction direction = cardData.trapDirectionsList[i];
            if (direction == LevelControl.Direction.UP) {
                cardData.trapDirectionsList[i] = LevelControl.Direction.RIGHT;
            } else if (direction == LevelControl.Direction.RIGHT) {
                cardData.trapDirectionsList[i] = LevelControl.Direction.DOWN;
            } else if (direction == LevelControl.Direction.DOWN) {
                cardData.trapDirectionsList[i] = LevelControl.Direction.LEFT;
            } else if (direction == LevelControl.Direction.LEFT) {
                cardData.trapDirectionsList[i] = LevelControl.Direction.UP;
            }
        }
    }



}
